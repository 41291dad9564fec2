using System;

namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    /// <summary>
    /// Class holding the Manufacturer Name and the Device Type Name.
    /// </summary>
    public class ManufacturerNameDeviceTypeName
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ManufacturerNameDeviceTypeName "/> class.
        /// </summary>
        public ManufacturerNameDeviceTypeName()
        {
            // The parameterless constructor gives empty strings, so both names can be read without
            // a null check.
            ManufacturerName = string.Empty;
            DeviceTypeName = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ManufacturerNameDeviceTypeName "/> class.
        /// </summary>
        /// <param name="manufacturerName">Name of the manufacturer.</param>
        /// <param name="deviceTypeName">Name of the device type.</param>
        public ManufacturerNameDeviceTypeName(string manufacturerName, string deviceTypeName)
        {
            // Arguments are stored unchanged, so null stays null here, unlike the parameterless
            // constructor.
            this.ManufacturerName = manufacturerName;
            this.DeviceTypeName = deviceTypeName;
        }

        /// <summary>
        /// Gets or sets the name of the device type.
        /// </summary>
        /// <value>
        /// The name of the device type.
        /// </value>
        public string DeviceTypeName { get; set; }

        /// <summary>
        /// Gets or sets the name of the manufacturer.
        /// </summary>
        /// <value>
        /// The name of the manufacturer.
        /// </value>
        public string ManufacturerName { get; set; }
    }
}
