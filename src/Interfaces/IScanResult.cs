using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The result of a scan.
    /// </summary>
    [CLSCompliant(false)]
    public interface IScanResult
    {
    }
}
