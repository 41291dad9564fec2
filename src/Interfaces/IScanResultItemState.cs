using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// How a found device compares with the project, with the actions offered.
    /// </summary>
    [CLSCompliant(false)]
    public interface IScanResultItemState
    {
    }
}
