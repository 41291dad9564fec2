using System;
using System.Collections.ObjectModel;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The identification of a physical device, read online.
    /// </summary>
    [CLSCompliant(false)]
    public interface IPhysicalDeviceIdentification
    {
        /// <summary>
        /// Gets the identification items.
        /// </summary>
        ReadOnlyCollection<IDeviceIdentificationItem> IdentificationItems { get; }

        /// <summary>
        /// Gets the identification item of the id, or <c>null</c>.
        /// </summary>
        IDeviceIdentificationItem GetIdentificationItem(string id);
    }
}
