using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The scan of one channel.
    /// </summary>
    [CLSCompliant(false)]
    public interface IScanTaskItemChannel
    {
    }
}
