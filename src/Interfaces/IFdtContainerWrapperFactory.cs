namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using OEMFDTContainer.Runtime;

    /// <summary>
    /// Makes the wrappers of runtime objects.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtContainerWrapperFactory
    {
        /// <summary>
        /// Wraps an identification value.
        /// </summary>
        /// <param name="identAttribute">The attribute.</param>
        /// <returns>The wrapper.</returns>
        IIdentAttributeItem CreateIdentAttribute(IdentAttribute identAttribute);

        /// <summary>
        /// Wraps the runtime's identification of a device found by a scan.
        /// </summary>
        IScanIdentificationInfo CreateScanIdentificationInfo(ScanIdentificationInfo scanIdentificationInfo);

        /// <summary>
        /// Wraps the runtime's DTM catalog.
        /// </summary>
        /// <param name="fdtContainer">The container the catalog belongs to.</param>
        /// <param name="runtimeFrameCatalog">The runtime's catalog.</param>
        /// <returns>The wrapper.</returns>
        IDtmCatalog CreateDtmCatalogWrapper(IFdtContainer fdtContainer, IDTMCatalog runtimeFrameCatalog);

        /// <summary>
        /// Wraps the runtime's result of a scan.
        /// </summary>
        /// <param name="runtimeFrameScanResult">The runtime's result.</param>
        /// <returns>The wrapper, or null when the result is of no known kind.</returns>
        IScanResult CreateScanResult(ScanResult runtimeFrameScanResult);

        /// <summary>
        /// Creates an instance of <see cref="IFdtContainerWrapperFactoryDtmCatalog"/>.
        /// </summary>
        /// <returns></returns>
        IFdtContainerWrapperFactoryDtmCatalog CreateDtmCatalogWrapperFactory();

        /// <summary>
        /// Creates an instance of <see cref="IDtmProxy"/>.
        /// </summary>
        /// <param name="nodeDtm"></param>
        /// <param name="dtmProxy"></param>
        /// <returns></returns>
        IDtmProxy CreateDtmProxy(IFdtNetworkTopologyNodeDtm nodeDtm, IDTMProxy dtmProxy);

        /// <summary>
        /// Creates an instance of <see cref="IDtmModuleProxy"/>.
        /// </summary>
        /// <param name="nodeDtm"></param>
        /// <param name="fdtModuleProxy"></param>
        /// <returns></returns>
        IDtmModuleProxy CreateModuleProxy(IFdtNetworkTopologyNodeDtm nodeDtm, IModuleProxy fdtModuleProxy);

        /// <summary>
        /// Creates an instance of <see cref="IDtmProcessChannelProxy"/>.
        /// </summary>
        /// <param name="nodeDtm"></param>
        /// <param name="fdtProcessChannelProxy"></param>
        /// <returns></returns>
        IDtmProcessChannelProxy CreateProcessChannelProxy(IFdtNetworkTopologyNodeDtm nodeDtm, IProcessChannelProxy fdtProcessChannelProxy);

        /// <summary>
        /// Creates an instance of <see cref="IDtmTypeInfoProvider"/>.
        /// </summary>
        /// <param name="typeInfoProvider"></param>
        /// <returns></returns>
        IDtmTypeInfoProvider CreateDtmTypeInfoProvider(TypeInfoProvider typeInfoProvider);

        /// <summary>
        /// Creates an instance of <see cref="IFdt12XDeviceTypeVariant"/>.
        /// </summary>
        /// <param name="fdt12XDeviceTypeVariant"></param>
        /// <returns></returns>
        IFdt12XDeviceTypeVariant CreateFdt12XDeviceTypeVariant(Fdt12XDeviceTypeVariant fdt12XDeviceTypeVariant);

        /// <summary>
        /// Creates an instance of <see cref="IFdtNetworkTopology"/>.
        /// </summary>
        /// <param name="fdtProject"></param>
        /// <param name="runtimeFrameTopology"></param>
        /// <returns></returns>
        IFdtNetworkTopology CreateFdtNetworkTopology(IFdtProject fdtProject, ITopology runtimeFrameTopology);

        /// <summary>
        /// Creates an instance of <see cref="IFdtNetworkTopologyNodeBlock"/>.
        /// </summary>
        /// <param name="blockProxy"></param>
        /// <returns></returns>
        IFdtNetworkTopologyNodeBlock CreateFdtNetworkTopologyNodeBlock(IDtmProxy blockProxy);

        /// <summary>
        /// Creates an instance of <see cref="IFdtNetworkTopologyNodeModule"/>.
        /// </summary>
        /// <param name="moduleProxy"></param>
        /// <returns></returns>
        IFdtNetworkTopologyNodeModule CreateFdtNetworkTopologyNodeModule(IDtmModuleProxy moduleProxy);

        /// <summary>
        /// Creates an instance of <see cref="IFdtNetworkTopologyNodeProcessChannel"/>.
        /// </summary>
        /// <param name="processChannelProxy"></param>
        /// <returns></returns>
        IFdtNetworkTopologyNodeProcessChannel CreateFdtNetworkTopologyNodeProcessChannel(IDtmProcessChannelProxy processChannelProxy);

        /// <summary>
        /// Creates an instance of <see cref="IUserInformation"/>.
        /// </summary>
        /// <param name="userInformation"></param>
        /// <returns></returns>
        IUserInformation CreateUserInformation(UserInformation userInformation);

        /// <summary>
        /// Creates an instance of <see cref="IFdtVersion"/>.
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        IFdtVersion CreateFdtVersion(FDTVersion version);

        /// <summary>
        /// Creates an instance of <see cref="IFdtNetworkTopologyNodeCommChannel"/>.
        /// </summary>
        /// <param name="runtimeFrameCommChannelProxy"></param>
        /// <returns></returns>
        IFdtNetworkTopologyNodeCommChannel CreateFdtNetworkTopologyNodeCommChannel(ICommChannelProxy runtimeFrameCommChannelProxy);

        /// <summary>
        /// Creates an instance of <see cref="IFdtNetworkTopologyNodeDtmComm"/>.
        /// </summary>
        /// <param name="runtimeFrameDtmListItem"></param>
        /// <param name="runtimeFrameDtmTopologyNode"></param>
        /// <returns></returns>
        IFdtNetworkTopologyNodeDtmComm CreateFdtNetworkTopologyNodeDtmComm(IDTMListItem runtimeFrameDtmListItem, IDTMTopologyNode runtimeFrameDtmTopologyNode);

        /// <summary>
        /// Creates an instance of <see cref="IFdtNetworkTopologyNodeDtmDevice"/>.
        /// </summary>
        /// <param name="runtimeFrameDtmListItem"></param>
        /// <param name="runtimeFrameDtmTopologyNode"></param>
        /// <returns></returns>
        IFdtNetworkTopologyNodeDtmDevice CreateFdtNetworkTopologyNodeDtmDevice(IDTMListItem runtimeFrameDtmListItem, IDTMTopologyNode runtimeFrameDtmTopologyNode);

        /// <summary>
        /// Creates an instance of <see cref="IFdtNetworkTopologyNodeDtmGateway"/>.
        /// </summary>
        /// <param name="runtimeFrameDtmListItem"></param>
        /// <param name="runtimeFrameDtmTopologyNode"></param>
        /// <returns></returns>
        IFdtNetworkTopologyNodeDtmGateway CreateFdtNetworkTopologyNodeDtmGateway(IDTMListItem runtimeFrameDtmListItem, IDTMTopologyNode runtimeFrameDtmTopologyNode);

        /// <summary>
        /// Creates an instance of <see cref="IFdtNetworkTopologyNodeHostPC"/>.
        /// </summary>
        /// <returns></returns>
        IFdtNetworkTopologyNodeHostPC CreateFdtNetworkTopologyNodeHostPC();

        /// <summary>
        /// Creates an instance of <see cref="IFdtProject"/>.
        /// </summary>
        /// <param name="fdtContainer"></param>
        /// <param name="runtimeFrameFdtProject"></param>
        /// <returns></returns>
        IFdtProject CreateFdtProject(IFdtContainer fdtContainer, IFrameProject runtimeFrameFdtProject);

        /// <summary>
        /// Creates an instance of <see cref="IHelpInfo"/>.
        /// </summary>
        /// <param name="runtimeFrameHelpInfo"></param>
        /// <returns></returns>
        IHelpInfo CreateHelpInfo(HelpInfo runtimeFrameHelpInfo);

        /// <summary>
        /// The Host object for the wrappers.
        /// </summary>
        IFdtContainerHost Host { get; }
    }
}
