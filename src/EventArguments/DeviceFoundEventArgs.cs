namespace LANLAVAN.BRAMENO.Fdt.EventArguments
{
    using System;

    /// <summary>
    /// Tells that a scan found a device.
    /// </summary>
    [CLSCompliant(false)]
    public class DeviceFoundEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceFoundEventArgs"/> class.
        /// </summary>
        /// <param name="scanResultItem">The found device.</param>
        public DeviceFoundEventArgs(IScanResultItem scanResultItem)
        {
            this.ScanResultItem = scanResultItem;
        }

        /// <summary>
        /// Gets the found device.
        /// </summary>
        public IScanResultItem ScanResultItem { get; private set; }
    }
}
