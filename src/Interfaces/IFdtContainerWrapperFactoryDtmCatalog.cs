namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using OEMFDTContainer.Runtime.DTMCatalogData;

    /// <summary>
    /// Makes the wrappers of the entries of a DTM catalog, one per entry.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtContainerWrapperFactoryDtmCatalog
    {
        /// <summary>
        /// Gets the host.
        /// </summary>
        IFdtContainerHost Host { get; }


        /// <summary>
        /// Clears the data of the wrapper list.
        /// </summary>
        void Clear();

        /// <summary>
        /// Creates an instance of the wrapper for the DtmDataSetFormat.
        /// If the instance already exists it is returned from a cache.
        /// </summary>
        /// <param name="dtmCatalog"></param>
        /// <param name="runtimeFrameDataSetFormatEntry"></param>
        /// <returns></returns>
        IDtmDataSetFormat CreateDtmDataSetFormat(IDtmCatalog dtmCatalog, DataSetFormatEntry runtimeFrameDataSetFormatEntry);

        /// <summary>
        /// Creates an instance of the wrapper for the DtmDeviceClassification.
        ///
        /// If the instance already exists it is returned from a cache.
        /// </summary>
        /// <param name="dtmCatalog"></param>
        /// <param name="runtimeFrameDeviceClassificationEntry"></param>
        /// <returns></returns>
        IDtmDeviceClassification CreateDtmDeviceClassification(IDtmCatalog dtmCatalog, DeviceClassificationEntry runtimeFrameDeviceClassificationEntry);

        /// <summary>
        /// Creates an instance of the wrapper for the DtmDeviceIdentification.
        /// If the instance already exists it is returned from a cache.
        /// </summary>
        /// <param name="dtmCatalog"></param>
        /// <param name="runtimeFrameDeviceIdentificationEntry"></param>
        /// <returns></returns>
        IDtmDeviceIdentification CreateDtmDeviceIdentification(IDtmCatalog dtmCatalog, DeviceIdentificationEntry runtimeFrameDeviceIdentificationEntry);

        /// <summary>
        /// Creates an instance of the wrapper for the DtmDeviceTypeInfo.
        /// If the instance already exists it is returned from a cache.
        /// </summary>
        /// <param name="dtmCatalog"></param>
        /// <param name="runtimeFrameDeviceTypeInfoEntry"></param>
        /// <returns></returns>
        IDtmDeviceTypeInfo CreateDtmDeviceType(IDtmCatalog dtmCatalog, DeviceTypeInfoEntry runtimeFrameDeviceTypeInfoEntry);

        /// <summary>
        /// Creates an instance of the wrapper for the DtmDeviceVendor.
        /// If the instance already exists it is returned from a cache.
        /// </summary>
        /// <param name="dtmCatalog"></param>
        /// <param name="runtimeFrameDeviceVendorEntry"></param>
        /// <returns></returns>
        IDtmDeviceVendor CreateDtmDeviceVendor(IDtmCatalog dtmCatalog, DeviceVendorEntry runtimeFrameDeviceVendorEntry);

        /// <summary>
        /// Creates an instance of the wrapper for the DtmInfo.
        /// If the instance already exists it is returned from a cache.
        /// </summary>
        /// <param name="dtmCatalog"></param>
        /// <param name="runtimeFrameDtmInfoEntry"></param>
        /// <returns></returns>
        IDtmInfo CreateDtmInfo(IDtmCatalog dtmCatalog, DtmInfoEntry runtimeFrameDtmInfoEntry);

        /// <summary>
        /// Creates an instance of the wrapper for the DtmLanguage.
        /// If the instance already exists it is returned from a cache.
        /// </summary>
        /// <param name="dtmCatalog"></param>
        /// <param name="runtimeFrameLanguageEntry"></param>
        /// <returns></returns>
        IDtmLanguage CreateDtmLanguage(IDtmCatalog dtmCatalog, LanguageEntry runtimeFrameLanguageEntry);

        /// <summary>
        /// Creates an instance of the wrapper for the DtmProtocol.
        /// If the instance already exists it is returned from a cache.
        /// </summary>
        /// <param name="dtmCatalog"></param>
        /// <param name="runtimeFrameDtmProtocolEntry"></param>
        /// <returns></returns>
        IDtmProtocol CreateDtmProtocol(IDtmCatalog dtmCatalog, ProtocolEntry runtimeFrameDtmProtocolEntry);

        /// <summary>
        /// Creates an instance of the wrapper for the DtmSupportedDataSetFormat.
        /// If the instance already exists it is returned from a cache.
        /// </summary>
        /// <param name="dtmCatalog"></param>
        /// <param name="runtimeFrameDtmSupportedDataSetFormatEntry"></param>
        /// <returns></returns>
        IDtmSupportedDataSetFormat CreateDtmProtocol(IDtmCatalog dtmCatalog, SupportedDataSetFormatEntry runtimeFrameDtmSupportedDataSetFormatEntry);

        /// <summary>
        /// Creates an instance of the wrapper for the DtmType.
        /// If the instance already exists it is returned from a cache.
        /// </summary>
        /// <param name="dtmCatalog"></param>
        /// <param name="runtimeFrameDtmTypeEntry"></param>
        /// <returns></returns>
        IDtmType CreateDtmType(IDtmCatalog dtmCatalog, DTMTypeEntry runtimeFrameDtmTypeEntry);

        /// <summary>
        /// Creates an instance of the wrapper for the DtmUIManifest.
        /// If the instance already exists it is returned from a cache.
        /// </summary>
        /// <param name="dtmCatalog"></param>
        /// <param name="runtimeFrameUIManifestEntry"></param>
        /// <returns></returns>
        IDtmUIManifest CreateDtmUIManifest(IDtmCatalog dtmCatalog, UiManifestEntry runtimeFrameUIManifestEntry);

        /// <summary>
        /// Creates an instance of the wrapper for the DtmVendor.
        /// If the instance already exists it is returned from a cache.
        /// </summary>
        /// <param name="dtmCatalog"></param>
        /// <param name="runtimeFrameDtmVendorEntry"></param>
        /// <returns></returns>
        IDtmVendor CreateDtmVendor(IDtmCatalog dtmCatalog, DTMVendorEntry runtimeFrameDtmVendorEntry);

        /// <summary>
        /// Creates an instance of the wrapper for the DtmSupportedDataSetFormat.
        /// If the instance already exists it is returned from a cache.
        /// </summary>
        /// <param name="dtmCatalog"></param>
        /// <param name="runtimeFrameSupportedDataSetFormatEntry"></param>
        /// <returns></returns>
        IDtmSupportedDataSetFormat CreateSupportedDtmDataSetFormat(IDtmCatalog dtmCatalog, SupportedDataSetFormatEntry runtimeFrameSupportedDataSetFormatEntry);
    }
}
