using System;
using System.Collections.ObjectModel;
using System.Xml.XPath;
using global::Fdt.Dtm;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// A DTM of the DTM catalog.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDtmInfo
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the vendor.
        /// </summary>
        IDtmVendor Vendor { get; }

        /// <summary>
        /// Gets the version.
        /// </summary>
        string Version { get; }

        /// <summary>
        /// Gets the date.
        /// </summary>
        string DtmDate { get; }

        /// <summary>
        /// Gets the FDT version.
        /// </summary>
        Version FdtVersion { get; }

        /// <summary>
        /// Gets DeviceTypes.
        /// </summary>
        ReadOnlyCollection<IDtmDeviceTypeInfo> DeviceTypes { get; }

        /// <summary>
        /// Gets DtmCatalog.
        /// </summary>
        IDtmCatalog DtmCatalog { get; }

        /// <summary>
        /// Gets DtmInitData.
        /// </summary>
        string DtmInitData { get; }

        /// <summary>
        /// Gets DtmRef.
        /// </summary>
        DynamicClassReference DtmRef { get; }

        /// <summary>
        /// Gets DtmRootPath.
        /// </summary>
        string DtmRootPath { get; }

        /// <summary>
        /// Gets FdtContainer.
        /// </summary>
        IFdtContainer FdtContainer { get; }

        /// <summary>
        /// Gets FdtXml.
        /// </summary>
        IXPathNavigable FdtXml { get; }

        /// <summary>
        /// Gets FdtXmlAsString.
        /// </summary>
        string FdtXmlAsString { get; }

        /// <summary>
        /// Gets ProgId.
        /// </summary>
        string ProgId { get; }
    }
}
