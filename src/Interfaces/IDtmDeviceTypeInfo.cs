using System;
using System.Xml.XPath;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// A device type of the DTM catalog.
    /// </summary>
    public interface IDtmDeviceTypeInfo
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the version.
        /// </summary>
        string Version { get; }

        /// <summary>
        /// Gets the vendor of the device.
        /// </summary>
        IDtmDeviceVendor Vendor { get; }

        /// <summary>
        /// Gets the FDT version of the DTM.
        /// </summary>
        Version FdtVersion { get; }

        /// <summary>
        /// Gets the FDT XML that describes the device type.
        /// </summary>
        IXPathNavigable FdtXml { get; }

        /// <summary>
        /// Gets the FDT XML that describes the device type, as text.
        /// </summary>
        string FdtXmlAsString { get; }

        /// <summary>
        /// Gets the device classifications as one text.
        /// </summary>
        string ClassificationsAsString { get; }

        /// <summary>
        /// Gets the DTM that handles the device type.
        /// </summary>
        IDtmInfo Dtm { get; }
    }
}
