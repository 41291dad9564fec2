namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Collections.ObjectModel;
    using System.Xml.XPath;
    using global::Fdt.Dtm;

    /// <summary>
    /// A DTM of the DTM catalog.
    /// </summary>
    [CLSCompliant(false)]
    public interface IDtmInfo
    {
        /// <summary>
        /// Gets DeviceTypes.
        /// </summary>
        ReadOnlyCollection<IDtmDeviceTypeInfo> DeviceTypes { get; }

        /// <summary>
        /// Gets DtmCatalog.
        /// </summary>
        IDtmCatalog DtmCatalog { get; }

        /// <summary>
        /// Gets DtmDate.
        /// </summary>
        string DtmDate { get; }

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
        /// Gets FdtVersion.
        /// </summary>
        System.Version FdtVersion { get; }

        /// <summary>
        /// Gets FdtXml.
        /// </summary>
        IXPathNavigable FdtXml { get; }

        /// <summary>
        /// Gets FdtXmlAsString.
        /// </summary>
        string FdtXmlAsString { get; }

        /// <summary>
        /// Gets Name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets ProgId.
        /// </summary>
        string ProgId { get; }

        /// <summary>
        /// Gets Vendor.
        /// </summary>
        IDtmVendor Vendor { get; }

        /// <summary>
        /// Gets Version.
        /// </summary>
        string Version { get; }
    }
}
