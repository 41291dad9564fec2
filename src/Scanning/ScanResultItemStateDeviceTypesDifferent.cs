using LANLAVAN.BRAMENO.Fdt.Interfaces;
using LANLAVAN.BRAMENO.Fdt.Properties;

namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
    /// <summary>
    /// There is a device registered with the same device serial number as the scanned one, but the device type is different
    /// This is CLS compliant 
    /// </summary>
    [System.CLSCompliant(false)]
    public class ScanResultItemStateDeviceTypesDifferent : ScanResultItemStateExistingDevice
    {
        /// <summary>
        /// Creates a new instance of class ScanResultItemStateDeviceTypesDifferent
        /// </summary>
        /// <param name="host">The host where the scan result item is registered</param>
        /// <param name="scanResultItem">The registered scan result item</param>
        public ScanResultItemStateDeviceTypesDifferent(IFdtContainerHost host, IScanResultItem scanResultItem)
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
                // Only the display text is defined here. The rest comes from
                // ScanResultItemStateExistingDevice.
                return Resources.ScanResultItemStateDeviceTypesDifferentText;
            }
        }
    }
}
