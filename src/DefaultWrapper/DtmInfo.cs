/*
 * Adapts a runtime DTM catalog entry to the IDtmInfo interface. Most scalar values pass straight
 * through from the entry, and nested entries are wrapped through the shared factory. Device types,
 * UI manifests and the vendor are built on first read and then cached, while FdtXml is reparsed on
 * every read. DtmDate, DtmRootPath, FdtVersion, Name, Version and Vendor turn a
 * NullReferenceException into a default value; the other getters let it propagate.
 */
namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    using Interfaces;
    using global::Fdt.Interfaces;
    using System;
    using System.Collections.ObjectModel;
    using System.Xml.Serialization;
    using System.IO;
    using System.Xml.XPath;
    using global::Fdt.Dtm;
    using System.Diagnostics.CodeAnalysis;
    using OEMFDTContainer.Runtime.DTMCatalogData;
    
    /// <summary>
    /// Encapsulates Fdt.Interfaces.IDtmInfo.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmInfo : IDtmInfo
    {       
        private readonly IDtmCatalog dtmCatalog;
        
#pragma warning disable SA1306
        private readonly IFdtContainerWrapperFactoryDtmCatalog wrapperFactory;

        /// <summary>
        /// Null until DeviceTypes is first read, then holds the wrappers built from the entry at
        /// that time.
        /// </summary>
        private Collection<IDtmDeviceTypeInfo> deviceTypes;
        
        /// <summary>
        /// Follows the same lazy pattern as deviceTypes and is filled on the first read of
        /// UIManifests.
        /// </summary>
        private Collection<IDtmUIManifest> uiManifests;
       
        /// <summary>
        /// Cached vendor wrapper. It stays null if creation threw or produced null, so Vendor tries
        /// again on the next read.
        /// </summary>
        private IDtmVendor vendor;

        /// <summary>
        /// RuntimeFrame object passthrough.
        /// </summary>
        private DtmInfoEntry dtmInfoEntry;

        #region Constructors (1) 

        /// <summary>
        /// RuntimeFrame object passthrough.
        /// </summary>
        public DtmInfo(
            IDtmCatalog dtmCatalog,
            IFdtContainerWrapperFactoryDtmCatalog wrapperFactory,
            DtmInfoEntry runtimeFrameDtmInfoEntry)
        {           
            this.dtmCatalog = dtmCatalog;            
            this.wrapperFactory = wrapperFactory;
           
            // Set through the private setter, so the backing entry is fixed for the object's
            // lifetime.
            this.RuntimeFrameDtmInfoEntry = runtimeFrameDtmInfoEntry;
        }

        #endregion Constructors 

        #region IDtmInfo Members 

        /// <summary>
        /// Gets DeviceTypes.
        /// </summary>
        public ReadOnlyCollection<IDtmDeviceTypeInfo> DeviceTypes
        {
            get
            {
                if (this.deviceTypes == null)
                {
                    this.deviceTypes = new Collection<IDtmDeviceTypeInfo>();

                    // Same construction as DtmDeviceVendor.DeviceTypes: one wrapper per entry, in
                    // entry order, each given this object's catalog.
                    foreach (DeviceTypeInfoEntry d in this.RuntimeFrameDtmInfoEntry.DeviceTypes)
                    {
                        this.deviceTypes.Add(
                            this.wrapperFactory.CreateDtmDeviceType(
                                this.DtmCatalog, d));
                    }
                }

                // Returns a fresh read-only view over the cached list on every call. Callers share
                // the wrapper instances but cannot change the list.
                return new ReadOnlyCollection<IDtmDeviceTypeInfo>(this.deviceTypes);
            }
        }

        /// <summary>
        /// Gets DtmCatalog.
        /// </summary>
        public IDtmCatalog DtmCatalog
        {
            get { return this.dtmCatalog; }
        }

        /// <summary>
        /// Gets DtmDate.
        /// </summary>
        public string DtmDate
        {
            get 
            {
                // The catch turns a NullReferenceException, for example from a null entry, into an
                // empty string. A Date that is itself null is returned unchanged.
                try
                {
                    return this.RuntimeFrameDtmInfoEntry.Date;
                }
                catch (NullReferenceException)
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets DtmInfoBuilderRef.
        /// </summary>
        public DynamicClassReference DtmInfoBuilderRef
        {
            // Not guarded like DtmDate, so a null entry throws here.
            get { return this.RuntimeFrameDtmInfoEntry.DtmInfoBuilderRef; }
        }

        /// <summary>
        /// Gets DtmInfoFdt.
        /// </summary>
        public global::Fdt.Dtm.DtmInfo DtmInfoFdt
        {
            get { return this.RuntimeFrameDtmInfoEntry.DtmInfo; }
        }

        /// <summary>
        /// Gets DtmInitData.
        /// </summary>
        public string DtmInitData
        {
            get { return this.RuntimeFrameDtmInfoEntry.DtmInitData; }
        }

        /// <summary>
        /// Gets DtmRef.
        /// </summary>
        public DynamicClassReference DtmRef
        {
            get { return this.RuntimeFrameDtmInfoEntry.DtmRef; }
        }

        /// <summary>
        /// Gets DtmRootPath.
        /// </summary>
        public string DtmRootPath
        {
            get
            {
                try
                {
                    return this.RuntimeFrameDtmInfoEntry.DtmRootPath;
                }
                catch (NullReferenceException)
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets FdtContainer.
        /// </summary>
        public IFdtContainer FdtContainer
        {
            get { return this.DtmCatalog.FdtContainer; }
        }

        /// <summary>
        /// Gets FdtVersion.
        /// </summary>
        public System.Version FdtVersion
        {
            get 
            {
                try
                {
                    // Guarded the same way, but the fallback is new System.Version(), which is
                    // 0.0. Callers therefore get a version object rather than null when the entry
                    // is missing.
                    return this.RuntimeFrameDtmInfoEntry.FdtVersion;
                }
                catch (NullReferenceException)
                {
                    return new System.Version();
                }
            }
        }

        /// <summary>
        /// Gets FdtXml.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "OK here.")]
        public IXPathNavigable FdtXml
        {
            get
            {
                // The XML string is parsed again on every read, so each call returns a navigator
                // over a separate document. A null string makes StringReader throw
                // ArgumentNullException, and malformed XML raises an XmlException on the next
                // line.
                StringReader sr = new StringReader(this.RuntimeFrameDtmInfoEntry.FdtXml);
                XPathDocument doc = new XPathDocument(sr);

                // The navigator is read-only, since XPathDocument does not support editing.
                return doc.CreateNavigator();
            }
        }
        
        /// <summary>
        /// Gets FdtXmlAsString.
        /// </summary>
        public string FdtXmlAsString
        {
            // Returns the raw text that FdtXml parses, without any parsing or validation.
            get { return this.RuntimeFrameDtmInfoEntry.FdtXml; }
        }

        /// <summary>
        /// Gets Name.
        /// </summary>
        public string Name
        {
            get 
            {
                try
                {
                    return this.RuntimeFrameDtmInfoEntry.Name;
                }
                catch (NullReferenceException)
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets ProgId.
        /// </summary>
        public string ProgId
        {
            get { return this.RuntimeFrameDtmInfoEntry.ProgId; }
        }

        /// <summary>
        /// Gets UIManifests.
        /// </summary>
        public ReadOnlyCollection<IDtmUIManifest> UIManifests
        {
            get
            {
                if (this.uiManifests == null)
                {
                    this.uiManifests = new Collection<IDtmUIManifest>();

                    // Builds one manifest wrapper per entry, in entry order. A null UiManifests
                    // list throws here and is not caught.
                    foreach (UiManifestEntry manifestEntry in this.RuntimeFrameDtmInfoEntry.UiManifests)
                    {
                        this.uiManifests.Add(
                            this.wrapperFactory.CreateDtmUIManifest(
                                this.DtmCatalog, manifestEntry));
                    }
                }

                return new ReadOnlyCollection<IDtmUIManifest>(this.uiManifests);
            }
        }

        /// <summary>
        /// Gets Vendor.
        /// </summary>
        public IDtmVendor Vendor
        {
            get 
            {
                try
                {
                    // Caches the created vendor. If the factory returns null, the ?? check fails
                    // on the next read and the factory is called again.
                    return this.vendor ?? (this.vendor =
                        this.wrapperFactory.CreateDtmVendor(
                            this.DtmCatalog, this.RuntimeFrameDtmInfoEntry.Vendor));
                }
                catch (NullReferenceException)
                {
                    // Any NullReferenceException in the try, including one raised inside the
                    // factory, yields null and leaves the cache empty.
                    return null;
                }
            }
        }
        
        /// <summary>
        /// Gets Version.
        /// </summary>
        public string Version
        {
            get 
            {
                try
                {
                    // Same guard as Name: a null entry yields an empty string, while a null
                    // Version value is returned as null.
                    return this.RuntimeFrameDtmInfoEntry.Version;
                }
                catch (NullReferenceException)
                {
                    return string.Empty;
                }
            }
        }

        #endregion IDtmInfo Members 

        #region RuntimeFrame properties (1) 

        /// <summary>
        /// Gets or sets RuntimeFrameDtmInfoEntry.
        /// </summary>
        public DtmInfoEntry RuntimeFrameDtmInfoEntry
        {
            get { return this.dtmInfoEntry; }
            // Private, so only the constructor assigns the entry.
            private set { this.dtmInfoEntry = value; }
        }

        #endregion RuntimeFrame properties 
    }
}
