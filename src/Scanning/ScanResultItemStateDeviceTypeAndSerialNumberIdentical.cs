using LANLAVAN.BRAMENO.Fdt.Interfaces;
using LANLAVAN.BRAMENO.Fdt.Properties;

namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
    /// <summary>
    /// There is a device registered with the same device type and device serial number as the scanned one
    /// This is CLS compliant 
    /// </summary>
    [System.CLSCompliant(false)]
    public class ScanResultItemStateDeviceTypeAndSerialNumberIdentical : ScanResultItemStateExistingDevice
    {
        /// <summary>
        /// Creates a new instance of class ScanResultItemStateDeviceTypeAndSerialNumberIdentical
        /// </summary>
        /// <param name="host">The host where the scan result item is registered</param>
        /// <param name="scanResultItem">The registered scan result item</param>
        public ScanResultItemStateDeviceTypeAndSerialNumberIdentical(IFdtContainerHost host, IScanResultItem scanResultItem)
            : base(host, scanResultItem)
        {
        }

        /// <summary>
        /// Get the text which represents this state
        /// </summary>
        public override string Text
        {
            get
            {
                // Only the display text is defined here. Everything else is inherited from
                // ScanResultItemStateExistingDevice.
                return Resources.ScanResultItemStateDeviceTypeAndSerialNumberIdenticalText;
            }
        }
    }
}
