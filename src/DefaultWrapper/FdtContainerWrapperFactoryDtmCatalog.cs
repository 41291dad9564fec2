using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LANLAVAN.BRAMENO.Fdt.Interfaces.Dtm;
using ContainerDeviceClassificationEntry = OEMFDTContainer.Runtime.DTMCatalogData.DeviceClassificationEntry;
using ContainerDeviceIdentificationEntry = OEMFDTContainer.Runtime.DTMCatalogData.DeviceIdentificationEntry;
using ContainerDeviceTypeInfoEntry = OEMFDTContainer.Runtime.DTMCatalogData.DeviceTypeInfoEntry;
using ContainerDeviceVendorEntry = OEMFDTContainer.Runtime.DTMCatalogData.DeviceVendorEntry;
using ContainerDataSetFormatEntry = OEMFDTContainer.Runtime.DTMCatalogData.DataSetFormatEntry;
using ContainerDTMInfoEntry = OEMFDTContainer.Runtime.DTMCatalogData.DtmInfoEntry;
using ContainerLanguageEntry = OEMFDTContainer.Runtime.DTMCatalogData.LanguageEntry;
using ContainerProtocolEntry = OEMFDTContainer.Runtime.DTMCatalogData.ProtocolEntry;
using ContainerSupportedDataSetFormatEntry = OEMFDTContainer.Runtime.DTMCatalogData.SupportedDataSetFormatEntry;
using ContainerDTMTypeEntry = OEMFDTContainer.Runtime.DTMCatalogData.DTMTypeEntry;
using ContainerUIManifestEntry = OEMFDTContainer.Runtime.DTMCatalogData.UiManifestEntry;
using ContainerDTMVendorEntry = OEMFDTContainer.Runtime.DTMCatalogData.DTMVendorEntry;

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    /// <summary>
    /// Contains default implementations for the creation of
    /// the various DTM data types.
    /// </summary>
    [CLSCompliant(false)]
    public class FdtContainerWrapperFactoryDtmCatalog : IFdtContainerWrapperFactoryDtmCatalog
    {
        #region Private fields
        /// <summary>
        /// The host where wrapper are hosted in.
        /// This reference is used when additional wrappers must
        /// be created.
        /// </summary>
        private readonly IFdtContainerHost host;

        /// <summary>
        /// The wrappers of the FDT container.
        /// </summary>
        private Dictionary<object, object> wrappers;
        #endregion

        /// <summary>
        /// The host is kept for wrappers that need to create further wrappers. It is not checked
        /// for null.
        /// </summary>
        public FdtContainerWrapperFactoryDtmCatalog(IFdtContainerHost host)
        {
            this.host = host;
        }

        public IFdtContainerHost Host
        {
            get
            {
                return this.host;
            }
        }

        /// <summary>
        /// The wrappers of the FDT container.
        /// The dictionary is created on first access.
        /// </summary>
        public Dictionary<object, object> Wrappers
        {
            // The cache is created lazily on first access. Clear on a fresh instance therefore
            // creates an empty dictionary rather than failing on null.
            get { return this.wrappers ?? (this.wrappers = new Dictionary<object, object>()); }
        }

        /// <summary>
        /// Clears the data of the wrapper list.
        /// </summary>
        public void Clear()
        {
            // After clearing, the next request for any entry builds a new wrapper. References
            // callers already hold are no longer identical to what later calls return.
            Wrappers.Clear();
        }

        /// <summary>
        /// Creates an instance of the wrapper for the DtmDataSetFormat.
        /// If the instance already exists it is returned from a cache.
        /// </summary>
        /// <param name="dtmCatalog"></param>
        /// <param name="runtimeFrameDataSetFormatEntry"></param>
        /// <returns></returns>
        public virtual IDtmDataSetFormat CreateDtmDataSetFormat(IDtmCatalog dtmCatalog, ContainerDataSetFormatEntry runtimeFrameDataSetFormatEntry)
        {
            // Unlike the other catalog methods, a null entry returns null instead of throwing
            // ArgumentNullException.
            if (runtimeFrameDataSetFormatEntry == null)
            {
                return null;
            }

            IDtmDataSetFormat result;
            // The key depends only on the entry Id, so two entries with the same Id share one
            // wrapper. For example, Id 5 gives "DtmDataSetFormat-5".
            string key = string.Format(CultureInfo.InvariantCulture,
                "DtmDataSetFormat-{0}",
                runtimeFrameDataSetFormatEntry.Id);
            // Look-up and insert form two separate steps with no locking. The cache assumes calls
            // are not made concurrently on one instance.
            if (Wrappers.ContainsKey(key))
            {
                // The cached object is converted with "as", so a stored value of another type
                // under this key comes back as null.
                result = Wrappers[key] as IDtmDataSetFormat;
            }
            else
            {
                // The first dtmCatalog passed for a key is kept in the wrapper. Later calls with
                // another catalog still get this cached instance.
                result = new DtmDataSetFormat(dtmCatalog, this, runtimeFrameDataSetFormatEntry);

                Wrappers.Add(key, result);
            }

            return result;
        }

        /// <summary>
        /// Creates an instance of the wrapper for the DtmDeviceClassification.
        /// 
        /// If the instance already exists it is returned from a cache.
        /// </summary>
        /// <param name="dtmCatalog"></param>
        /// <param name="runtimeFrameDeviceClassificationEntry"></param>
        /// <returns></returns>
        public virtual IDtmDeviceClassification CreateDtmDeviceClassification(
            IDtmCatalog dtmCatalog,
            ContainerDeviceClassificationEntry runtimeFrameDeviceClassificationEntry)
        {
            if (runtimeFrameDeviceClassificationEntry == null)
            {
                throw new ArgumentNullException("runtimeFrameDeviceClassificationEntry");
            }

            IDtmDeviceClassification result;
            string key = string.Format(CultureInfo.InvariantCulture,
                "DtmDeviceClassification-{0}",
                runtimeFrameDeviceClassificationEntry.Classification);
            if (Wrappers.ContainsKey(key))
            {
                result = Wrappers[key] as IDtmDeviceClassification;
            }
            else
            {
                result = new DtmDeviceClassification(dtmCatalog, this, runtimeFrameDeviceClassificationEntry);

                Wrappers.Add(key, result);
            }

            return result;
        }

        /// <summary>
        /// Creates an instance of the wrapper for the DtmDeviceIdentification.
        /// If the instance already exists it is returned from a cache.
        /// </summary>
        /// <param name="dtmCatalog"></param>
        /// <param name="runtimeFrameDeviceIdentificationEntry"></param>
        /// <returns></returns>
        public virtual IDtmDeviceIdentification CreateDtmDeviceIdentification(
            IDtmCatalog dtmCatalog,
            ContainerDeviceIdentificationEntry runtimeFrameDeviceIdentificationEntry)
        {
            if (runtimeFrameDeviceIdentificationEntry == null)
            {
                throw new ArgumentNullException("runtimeFrameDeviceIdentificationEntry");
            }

            IDtmDeviceIdentification result;
            // The key is built from the nested DeviceTypes entry and its DTM. If either is null,
            // building the key throws NullReferenceException.
            ContainerDeviceTypeInfoEntry deviceTypeInfoEntry = runtimeFrameDeviceIdentificationEntry.DeviceTypes;

            // The key joins the device type's name, vendor, version and date, the DTM's name,
            // version, date and ProgId, and the protocol ID. Entries that differ only in protocol
            // therefore get separate wrappers.
            string key = string.Format(CultureInfo.InvariantCulture,
                "DtmDeviceIdentification-{0}-{1}-{2}-{3}-{4}-{5}-{6}-{7}-{8}",
                deviceTypeInfoEntry.Name,
                deviceTypeInfoEntry.Vendor,
                deviceTypeInfoEntry.Version,
                deviceTypeInfoEntry.Date,
                deviceTypeInfoEntry.DTM.Name,
                deviceTypeInfoEntry.DTM.Version,
                deviceTypeInfoEntry.DTM.Date,
                deviceTypeInfoEntry.DTM.ProgId,
                runtimeFrameDeviceIdentificationEntry.ProtocolID);
            if (Wrappers.ContainsKey(key))
            {
                result = Wrappers[key] as IDtmDeviceIdentification;
            }
            else
            {
                result = new DtmDeviceIdentification(dtmCatalog, this, runtimeFrameDeviceIdentificationEntry);

                Wrappers.Add(key, result);
            }

            return result;
        }

        /// <summary>
        /// Creates an instance of the wrapper for the DtmDeviceTypeInfo.
        /// If the instance already exists it is returned from a cache.
        /// </summary>
        /// <param name="dtmCatalog"></param>
        /// <param name="runtimeFrameDeviceTypeInfoEntry"></param>
        /// <returns></returns>
        public virtual IDtmDeviceTypeInfo CreateDtmDeviceType(
            IDtmCatalog dtmCatalog,
            ContainerDeviceTypeInfoEntry runtimeFrameDeviceTypeInfoEntry)
        {
            if (runtimeFrameDeviceTypeInfoEntry == null)
            {
                throw new ArgumentNullException("runtimeFrameDeviceTypeInfoEntry");
            }

            IDtmDeviceTypeInfo result;
            // This uses the same eight device-type and DTM fields as the identification key, but
            // without a protocol ID and under its own prefix. The two caches never share entries.
            string key = string.Format(CultureInfo.InvariantCulture,
                "DtmDeviceType-{0}-{1}-{2}-{3}-{4}-{5}-{6}-{7}",
                runtimeFrameDeviceTypeInfoEntry.Name,
                runtimeFrameDeviceTypeInfoEntry.Vendor,
                runtimeFrameDeviceTypeInfoEntry.Version,
                runtimeFrameDeviceTypeInfoEntry.Date,
                runtimeFrameDeviceTypeInfoEntry.DTM.Name,
                runtimeFrameDeviceTypeInfoEntry.DTM.Version,
                runtimeFrameDeviceTypeInfoEntry.DTM.Date,
                runtimeFrameDeviceTypeInfoEntry.DTM.ProgId);
            if (Wrappers.ContainsKey(key))
            {
                result = Wrappers[key] as IDtmDeviceTypeInfo;
            }
            else
            {
                result = new DtmDeviceTypeInfo(dtmCatalog, this, runtimeFrameDeviceTypeInfoEntry);

                Wrappers.Add(key, result);
            }

            return result;
        }

        /// <summary>
        /// Creates an instance of the wrapper for the DtmDeviceVendor.
        /// If the instance already exists it is returned from a cache.
        /// </summary>
        /// <param name="dtmCatalog"></param>
        /// <param name="runtimeFrameDeviceVendorEntry"></param>
        /// <returns></returns>
        public virtual IDtmDeviceVendor CreateDtmDeviceVendor(
            IDtmCatalog dtmCatalog,
            ContainerDeviceVendorEntry runtimeFrameDeviceVendorEntry)
        {
            if (runtimeFrameDeviceVendorEntry == null)
            {
                throw new ArgumentNullException("runtimeFrameDeviceVendorEntry");
            }

            IDtmDeviceVendor result;
            string key = string.Format(CultureInfo.InvariantCulture,
                "DtmDeviceVendor-{0}",
                runtimeFrameDeviceVendorEntry.Name);
            if (Wrappers.ContainsKey(key))
            {
                result = Wrappers[key] as IDtmDeviceVendor;
            }
            else
            {
                result = new DtmDeviceVendor(dtmCatalog, this, runtimeFrameDeviceVendorEntry);

                Wrappers.Add(key, result);
            }

            return result;
        }

        /// <summary>
        /// Creates an instance of the wrapper for the DtmInfo.
        /// If the instance already exists it is returned from a cache.
        /// </summary>
        /// <param name="dtmCatalog"></param>
        /// <param name="runtimeFrameDtmInfoEntry"></param>
        /// <returns></returns>
        public virtual IDtmInfo CreateDtmInfo(
            IDtmCatalog dtmCatalog,
            ContainerDTMInfoEntry runtimeFrameDtmInfoEntry)
        {
            if (runtimeFrameDtmInfoEntry == null)
            {
                throw new ArgumentNullException("runtimeFrameDtmInfoEntry");
            }

            IDtmInfo result;
            // Every identifying DTM field is part of the key. A new version or date of the same
            // DTM gets its own wrapper.
            string key = string.Format(CultureInfo.InvariantCulture,
                "DtmInfo-{0}-{1}-{2}-{3}-{4}",
                runtimeFrameDtmInfoEntry.Name,
                runtimeFrameDtmInfoEntry.Date,
                runtimeFrameDtmInfoEntry.Vendor,
                runtimeFrameDtmInfoEntry.Version,
                runtimeFrameDtmInfoEntry.ProgId);
            if (Wrappers.ContainsKey(key))
            {
                result = Wrappers[key] as IDtmInfo;
            }
            else
            {
                result = new DtmInfo(dtmCatalog, this, runtimeFrameDtmInfoEntry);

                Wrappers.Add(key, result);
            }

            return result;
        }

        /// <summary>
        /// Creates an instance of the wrapper for the DtmLanguage.
        /// If the instance already exists it is returned from a cache.
        /// </summary>
        /// <param name="dtmCatalog"></param>
        /// <param name="runtimeFrameLanguageEntry"></param>
        /// <returns></returns>
        public virtual IDtmLanguage CreateDtmLanguage(
            IDtmCatalog dtmCatalog,
            ContainerLanguageEntry runtimeFrameLanguageEntry)
        {
            if (runtimeFrameLanguageEntry == null)
            {
                throw new ArgumentNullException("runtimeFrameLanguageEntry");
            }

            IDtmLanguage result;
            string key = string.Format(CultureInfo.InvariantCulture,
                "DtmLanguage-{0}",
                runtimeFrameLanguageEntry.LCID);
            if (Wrappers.ContainsKey(key))
            {
                result = Wrappers[key] as IDtmLanguage;
            }
            else
            {
                result = new DtmLanguage(dtmCatalog, this, runtimeFrameLanguageEntry);

                Wrappers.Add(key, result);
            }

            return result;
        }

        /// <summary>
        /// Creates an instance of the wrapper for the DtmProtocol.
        /// If the instance already exists it is returned from a cache.
        /// </summary>
        /// <param name="dtmCatalog"></param>
        /// <param name="runtimeFrameDtmProtocolEntry"></param>
        /// <returns></returns>
        public virtual IDtmProtocol CreateDtmProtocol(
            IDtmCatalog dtmCatalog,
            ContainerProtocolEntry runtimeFrameDtmProtocolEntry)
        {
            if (runtimeFrameDtmProtocolEntry == null)
            {
                throw new ArgumentNullException("runtimeFrameDtmProtocolEntry");
            }

            IDtmProtocol result;
            string key = string.Format(CultureInfo.InvariantCulture,
                "DtmProtocol-{0}",
                runtimeFrameDtmProtocolEntry.ProtocolId);
            if (Wrappers.ContainsKey(key))
            {
                result = Wrappers[key] as IDtmProtocol;
            }
            else
            {
                result = new DtmProtocol(dtmCatalog, this, runtimeFrameDtmProtocolEntry);

                Wrappers.Add(key, result);
            }

            return result;
        }

        /// <summary>
        /// Creates an instance of the wrapper for the DtmSupportedDataSetFormat.
        /// If the instance already exists it is returned from a cache.
        /// </summary>
        /// <param name="dtmCatalog"></param>
        /// <param name="runtimeFrameDtmSupportedDataSetFormatEntry"></param>
        /// <returns></returns>
        public virtual IDtmSupportedDataSetFormat CreateDtmProtocol(
            IDtmCatalog dtmCatalog,
            ContainerSupportedDataSetFormatEntry runtimeFrameDtmSupportedDataSetFormatEntry)
        {
            if (runtimeFrameDtmSupportedDataSetFormatEntry == null)
            {
                throw new ArgumentNullException("runtimeFrameDtmSupportedDataSetFormatEntry");
            }

            IDtmSupportedDataSetFormat result;
            // Keys made here start with "DtmSupportedDataSetFormat-", while
            // CreateSupportedDtmDataSetFormat uses "SupportedDtmDataSetFormat-". The same entry
            // therefore gets two separate cached wrappers depending on which method is called.
            string key = string.Format(CultureInfo.InvariantCulture,
                "DtmSupportedDataSetFormat-{0}",
                runtimeFrameDtmSupportedDataSetFormatEntry.ID);
            if (Wrappers.ContainsKey(key))
            {
                result = Wrappers[key] as IDtmSupportedDataSetFormat;
            }
            else
            {
                result = new DtmSupportedDataSetFormat(dtmCatalog, this, runtimeFrameDtmSupportedDataSetFormatEntry);

                Wrappers.Add(key, result);
            }

            return result;
        }

        /// <summary>
        /// Creates an instance of the wrapper for the DtmType.
        /// If the instance already exists it is returned from a cache.
        /// </summary>
        /// <param name="dtmCatalog"></param>
        /// <param name="runtimeFrameDtmTypeEntry"></param>
        /// <returns></returns>
        public virtual IDtmType CreateDtmType(
            IDtmCatalog dtmCatalog,
            ContainerDTMTypeEntry runtimeFrameDtmTypeEntry)
        {
            if (runtimeFrameDtmTypeEntry == null)
            {
                throw new ArgumentNullException("runtimeFrameDtmTypeEntry");
            }

            IDtmType result;
            string key = string.Format(CultureInfo.InvariantCulture,
                "DtmType-{0}",
                runtimeFrameDtmTypeEntry.Type);
            if (Wrappers.ContainsKey(key))
            {
                result = Wrappers[key] as IDtmType;
            }
            else
            {
                result = new DtmType(dtmCatalog, this, runtimeFrameDtmTypeEntry);

                Wrappers.Add(key, result);
            }

            return result;
        }

        /// <summary>
        /// Creates an instance of the wrapper for the DtmUIManifest.
        /// If the instance already exists it is returned from a cache.
        /// </summary>
        /// <param name="dtmCatalog"></param>
        /// <param name="runtimeFrameUIManifestEntry"></param>
        /// <returns></returns>
        public virtual IDtmUIManifest CreateDtmUIManifest(
            IDtmCatalog dtmCatalog,
            ContainerUIManifestEntry runtimeFrameUIManifestEntry)
        {
            if (runtimeFrameUIManifestEntry == null)
            {
                throw new ArgumentNullException("runtimeFrameUIManifestEntry");
            }

            IDtmUIManifest result;
            // The key reads through DtmUiManifest.AssemblyInfo, so both must be non-null.
            // Manifests with equal assembly name and path share one wrapper.
            string key = string.Format(CultureInfo.InvariantCulture,
                "DtmUIManifest-{0}-{1}",
                runtimeFrameUIManifestEntry.DtmUiManifest.AssemblyInfo.Name,
                runtimeFrameUIManifestEntry.DtmUiManifest.AssemblyInfo.Path);
            if (Wrappers.ContainsKey(key))
            {
                result = Wrappers[key] as IDtmUIManifest;
            }
            else
            {
                // Unlike the other catalog wrappers, this one is not given the factory.
                result = new DtmUIManifest(dtmCatalog, runtimeFrameUIManifestEntry);

                Wrappers.Add(key, result);
            }

            return result;
        }

        /// <summary>
        /// Creates an instance of the wrapper for the DtmVendor.
        /// If the instance already exists it is returned from a cache.
        /// </summary>
        /// <param name="dtmCatalog"></param>
        /// <param name="runtimeFrameDtmVendorEntry"></param>
        /// <returns></returns>
        public virtual IDtmVendor CreateDtmVendor(
            IDtmCatalog dtmCatalog,
            ContainerDTMVendorEntry runtimeFrameDtmVendorEntry)
        {
            if (runtimeFrameDtmVendorEntry == null)
            {
                throw new ArgumentNullException("runtimeFrameDtmVendorEntry");
            }

            IDtmVendor result;
            string key = string.Format(CultureInfo.InvariantCulture,
                "DtmVendor-{0}",
                runtimeFrameDtmVendorEntry.Name);
            if (Wrappers.ContainsKey(key))
            {
                result = Wrappers[key] as IDtmVendor;
            }
            else
            {
                result = new DtmVendor(dtmCatalog, this, runtimeFrameDtmVendorEntry);

                Wrappers.Add(key, result);
            }

            return result;
        }

        /// <summary>
        /// Creates an instance of the wrapper for the DtmSupportedDataSetFormat.
        /// If the instance already exists it is returned from a cache.
        /// </summary>
        /// <param name="dtmCatalog"></param>
        /// <param name="runtimeFrameSupportedDataSetFormatEntry"></param>
        /// <returns></returns>
        public virtual IDtmSupportedDataSetFormat CreateSupportedDtmDataSetFormat(
            IDtmCatalog dtmCatalog,
            ContainerSupportedDataSetFormatEntry runtimeFrameSupportedDataSetFormatEntry)
        {
            if (runtimeFrameSupportedDataSetFormatEntry == null)
            {
                throw new ArgumentNullException("runtimeFrameSupportedDataSetFormatEntry");
            }

            IDtmSupportedDataSetFormat result;
            // The prefix differs from the one in the CreateDtmProtocol overload for the same entry
            // type, so each method keeps its own wrapper for a given ID.
            string key = string.Format(CultureInfo.InvariantCulture,
                "SupportedDtmDataSetFormat-{0}",
                runtimeFrameSupportedDataSetFormatEntry.ID);
            if (Wrappers.ContainsKey(key))
            {
                result = Wrappers[key] as IDtmSupportedDataSetFormat;
            }
            else
            {
                result = new DtmSupportedDataSetFormat(dtmCatalog, this, runtimeFrameSupportedDataSetFormatEntry);

                Wrappers.Add(key, result);
            }

            return result;
        }
    }
}
