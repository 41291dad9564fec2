using System;
using System.Collections.ObjectModel;
using System.Linq;
using LANLAVAN.BRAMENO.Fdt.Protocols;

namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
    /// <summary>
    /// A DTM device type with its quality level for a physical device.
    /// </summary>
    [CLSCompliant(false)]
    public class MatchingDtmDeviceType : IMatchingDtmDeviceType
    {
        private readonly ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems;

        /// <summary>
        /// Initializes a new instance of the <see cref="MatchingDtmDeviceType"/> class.
        /// </summary>
        /// <param name="dtmDeviceTypeInfo">The DTM device type.</param>
        /// <param name="quality">The quality level (1 best).</param>
        /// <param name="isCompatible">Whether the device type is compatible with the device.</param>
        /// <param name="physicalIdentificationItems">The identification items of the physical device.</param>
        public MatchingDtmDeviceType(IDtmDeviceTypeInfo dtmDeviceTypeInfo, int quality, bool isCompatible, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems)
        {
            this.DtmDeviceTypeInfo = dtmDeviceTypeInfo;
            this.Quality = quality;
            this.IsCompatible = isCompatible;
            this.physicalIdentificationItems = physicalIdentificationItems;
        }

        /// <summary>
        /// Gets the DTM device type.
        /// </summary>
        public IDtmDeviceTypeInfo DtmDeviceTypeInfo { get; private set; }

        /// <summary>
        /// Gets the quality level (1 best).
        /// </summary>
        public int Quality { get; private set; }

        /// <summary>
        /// Gets whether the device type is compatible with the device.
        /// </summary>
        public bool IsCompatible { get; private set; }

        /// <summary>
        /// Gets how the quality level was found, from the handler of the device's protocol.
        /// </summary>
        /// <returns>The details, or an empty text if the device's protocol is not known.</returns>
        public string GetQualityDeterminationDetails()
        {
            IDeviceIdentificationItem protocolItem = this.physicalIdentificationItems == null
                ? null
                : this.physicalIdentificationItems.FirstOrDefault(item => item.Id == ProtocolHandlerBase.NameIdBusProtocolId);
            if (protocolItem == null || string.IsNullOrEmpty(protocolItem.Value))
            {
                return string.Empty;
            }

            IProtocolHandler handler = this.DtmDeviceTypeInfo.Host.ProtocolHandlerRegistry.GetProtocolHandlerByProtocolId(protocolItem.Value);
            return handler.LogQualityLevelDetails(this.DtmDeviceTypeInfo, this.physicalIdentificationItems);
        }
    }
}
