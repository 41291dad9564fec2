using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// An open DTM.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDtmProxy
    {
    }
}
