using System.Collections.ObjectModel;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The catalog of installed DTM device types.
    /// </summary>
    public interface IDtmCatalog
    {
        /// <summary>
        /// Gets every device type.
        /// </summary>
        ReadOnlyCollection<IDtmDeviceTypeInfo> DtmDeviceTypes { get; }

        /// <summary>
        /// Gets the device types that can sit under the Host PC: the communication DTMs.
        /// </summary>
        ReadOnlyCollection<IDtmDeviceTypeInfo> DtmDeviceTypesRoot { get; }
    }
}
