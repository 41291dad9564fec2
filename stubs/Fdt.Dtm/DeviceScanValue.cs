// Stand-in for the FDT 2 identification value of a scanned device (Fdt.Dtm.DeviceScanValue).
namespace Fdt.Dtm
{
    /// <summary>The FDT 2 identification value of a scanned device.</summary>
    public class DeviceScanValue
    {
        /// <summary>Initializes a new instance.</summary>
        /// <param name="protocolSpecificName">The protocol specific name.</param>
        /// <param name="value">The value.</param>
        public DeviceScanValue(string protocolSpecificName, string value)
        {
            this.ProtocolSpecificName = protocolSpecificName;
            this.Value = value;
        }

        /// <summary>Gets or sets the protocol specific name.</summary>
        public string ProtocolSpecificName { get; set; }

        /// <summary>Gets or sets the value.</summary>
        public string Value { get; set; }
    }
}
