using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The task that scans channels.
    /// </summary>
    [CLSCompliant(false)]
    public interface IScanTaskItem
    {
    }
}
