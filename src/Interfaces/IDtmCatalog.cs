using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The DTM catalog.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDtmCatalog
    {
    }
}
