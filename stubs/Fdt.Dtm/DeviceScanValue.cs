// Stand-in for the FDT 2.0 value of a device found by a scan, with its protocol specific name.
namespace Fdt.Dtm
{
    /// <summary>
    /// A value of a device found by a scan.
    /// </summary>
    public class DeviceScanValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceScanValue"/> class.
        /// </summary>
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
