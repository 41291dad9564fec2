using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// An action offered for a found device.
    /// </summary>
    [CLSCompliant(false)]
    public interface IScanResultItemAction
    {
    }
}
