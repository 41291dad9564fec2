/*
 * Builds the wrapper objects that present the FDT container's runtime objects (catalog, project,
 * topology nodes, proxies, type info, scan results and more) through the library's own interfaces.
 * One host is given to the constructor and kept for the factory's lifetime, and it is passed to
 * almost every wrapper created, so wrappers can reach back to it. Nothing is cached here: each
 * call that does not return null builds a new wrapper. The real decisions are the type tests that
 * pick an FDT 1.2.x or FDT 2 wrapper, and the tag each topology node receives. Wrappers for
 * catalog entries come from a separate factory, which CreateDtmCatalogWrapperFactory builds anew
 * on each call.
 */
using System;
using LANLAVAN.BRAMENO.Fdt.DefaultWrapper.Dtm;
using LANLAVAN.BRAMENO.Fdt.Interfaces.Dtm;
using FdtContainerIFdt12xScanResult = OEMFDTContainer.Runtime.Fdt12xScanResult;
using FdtContainerIFdt2ScanResult = OEMFDTContainer.Runtime.Fdt2ScanResult;
using ContainerCommChannelProxy = OEMFDTContainer.Runtime.ICommChannelProxy;
using ContainerDTMListItem = OEMFDTContainer.Runtime.IDTMListItem;
using ContainerDTMTopologyNode = OEMFDTContainer.Runtime.IDTMTopologyNode;
using ContainerFDTVersion = OEMFDTContainer.Runtime.FDTVersion;
using FdtContainerFrameProject = OEMFDTContainer.Runtime.IFrameProject;
using ContainerFdt12XTypeInfoProvider = OEMFDTContainer.Runtime.Fdt12xTypeInfoProvider;
using ContainerFdt2TypeInfoProvider = OEMFDTContainer.Runtime.Fdt2TypeInfoProvider;
using ContainerDTMCatalog = OEMFDTContainer.Runtime.IDTMCatalog;
using ContainerDTMCatalogData  = OEMFDTContainer.Runtime.DTMCatalogData;
using ContainerDTMProxy = OEMFDTContainer.Runtime.IDTMProxy;
using ContainerDTMTypeInfoProvider = OEMFDTContainer.Runtime.TypeInfoProvider;
using ContainerFdt12XDeviceTypeVariant = OEMFDTContainer.Runtime.Fdt12XDeviceTypeVariant;
using ContainerHelpInfo = OEMFDTContainer.Runtime.HelpInfo;
using ContainerIdentAttribute = OEMFDTContainer.Runtime.IdentAttribute;
using ContainerModuleProxy = OEMFDTContainer.Runtime.IModuleProxy;
using ContainerProcessChannelProxy = OEMFDTContainer.Runtime.IProcessChannelProxy;
using ContainerScanIdentificationInfo = OEMFDTContainer.Runtime.ScanIdentificationInfo;
using ContainerScanResult = OEMFDTContainer.Runtime.ScanResult;
using ContainerTopology = OEMFDTContainer.Runtime.ITopology;
using ContainerUserInformation = OEMFDTContainer.Runtime.UserInformation;
using LocalFdt12xScanResult = LANLAVAN.BRAMENO.Fdt.Scanning.Fdt12XScanResult;
using LocalFdt2ScanResult = LANLAVAN.BRAMENO.Fdt.Scanning.Fdt2ScanResult;
using LocalScanIdentificationInfo = LANLAVAN.BRAMENO.Fdt.Scanning.ScanIdentificationInfo;
using LANLAVAN.BRAMENO.Fdt.Interfaces;
using LANLAVAN.BRAMENO.Fdt.Scanning;

namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    /// <summary>
    /// The default wrapper factory used in the FDT container.
    /// </summary>
    [CLSCompliant(false)]
    public class FdtContainerWrapperFactory : IFdtContainerWrapperFactory
    {
        #region -   Private fields   ------------------------------------

        /// <summary>
        /// Readonly, so every wrapper built by one factory gets the same host for as long as the
        /// factory lives.
        /// </summary>
        private readonly IFdtContainerHost host;

        #endregion Private fields

        #region -   Constructor   ---------------------------------------

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="host"></param>
        public FdtContainerWrapperFactory(IFdtContainerHost host)
        {
            // The host is stored without a null check, so a null host is passed on unchanged to
            // every wrapper that takes one.
            this.host = host;
        }

        #endregion Constructor

        #region -   Implementation of IFdtContainerWrapperFactory   -----

#region CreateDtmCatalogWrapper

        /// <summary>
        /// Creates an instance of <see cref="IDtmCatalog"/>.
        /// </summary>
        /// <param name="fdtContainer"></param>
        /// <param name="runtimeFrameCatalog"></param>
        /// <returns></returns>
        public virtual IDtmCatalog CreateDtmCatalogWrapper(IFdtContainer fdtContainer, ContainerDTMCatalog runtimeFrameCatalog)
        {
            // Virtual, so a derived factory can return its own catalog class. The container and
            // the runtime catalog are handed over without checks.
            return new DtmCatalog(Host, fdtContainer, runtimeFrameCatalog);
        }

#endregion

#region CreateDtmCatalogWrapperFactory

        /// <summary>
        /// Creates an instance of <see cref="IFdtContainerWrapperFactoryDtmCatalog"/>.
        /// </summary>
        /// <returns></returns>
        public IFdtContainerWrapperFactoryDtmCatalog CreateDtmCatalogWrapperFactory()
        {
            // Each call returns a new catalog factory with its own empty wrapper cache. Catalog
            // entry wrappers are therefore reused only among callers that hold the same instance.
            // The method is not virtual, so a subclass cannot change the returned type by
            // overriding it.
            return new FdtContainerWrapperFactoryDtmCatalog(Host);
        }

#endregion

#region CreateDtmProxy

        /// <summary>
        /// Creates an instance of <see cref="IDtmProxy"/>.
        /// </summary>
        /// <param name="nodeDtm"></param>
        /// <param name="dtmProxy"></param>
        /// <returns></returns>
        public virtual IDtmProxy CreateDtmProxy(IFdtNetworkTopologyNodeDtm nodeDtm, ContainerDTMProxy dtmProxy)
        {
            // Virtual like the other creators that take a node or project, so a derived factory
            // can supply its own proxy wrapper. The node and the runtime proxy are passed through
            // as given.
            return new DtmProxy(Host, nodeDtm, dtmProxy);
        }

#endregion

#region CreateModuleProxy
        /// <summary>
        /// Creates an instance of <see cref="IDtmModuleProxy"/>.
        /// </summary>
        /// <param name="nodeDtm"></param>
        /// <param name="fdtModuleProxy"></param>
        /// <returns></returns>
        public IDtmModuleProxy CreateModuleProxy(IFdtNetworkTopologyNodeDtm nodeDtm, ContainerModuleProxy fdtModuleProxy)
        {
            // The node and the runtime module proxy go to the wrapper without null checks. The
            // process channel creator below does the same.
            return new DtmModuleProxy(Host, nodeDtm, fdtModuleProxy);
        }
#endregion

#region CreateProcessChannelProxy
        /// <summary>
        /// Creates an instance of <see cref="IDtmProcessChannelProxy"/>.
        /// </summary>
        /// <param name="nodeDtm"></param>
        /// <param name="fdtProcessChannelProxy"></param>
        /// <returns></returns>
        public IDtmProcessChannelProxy CreateProcessChannelProxy(IFdtNetworkTopologyNodeDtm nodeDtm, ContainerProcessChannelProxy fdtProcessChannelProxy)
        {
            return new DtmProcessChannelProxy(Host, nodeDtm, fdtProcessChannelProxy);
        }
#endregion

#region CreateTypeInfoProvider

        /// <summary>
        /// Creates an instance of <see cref="IDtmTypeInfoProvider"/>.
        /// </summary>
        /// <param name="typeInfoProvider"></param>
        /// <returns></returns>
        public IDtmTypeInfoProvider CreateDtmTypeInfoProvider(ContainerDTMTypeInfoProvider typeInfoProvider)
        {
            // The FDT 2 test runs first, so a provider that matches both runtime types gets the
            // FDT 2 wrapper. Any other provider falls through to the generic DtmTypeInfoProvider,
            // and so does null, because 'is' is false for null.
            if (typeInfoProvider is ContainerFdt2TypeInfoProvider)
            {
                return new Fdt2DtmTypeInfoProvider(Host, typeInfoProvider);
            }
            else if (typeInfoProvider is ContainerFdt12XTypeInfoProvider)
            {
                // Reached only when the provider is not an FDT 2 provider.
                return new Fdt12XDtmTypeInfoProvider(Host, typeInfoProvider);
            }
            else
            {
                // Any provider of another runtime type, or a null one, still gets a wrapper rather
                // than an exception.
                return new DtmTypeInfoProvider(Host, typeInfoProvider);
            }
        }

#endregion

#region CreateFdt12xDeviceTypeVariant

        /// <summary>
        /// Creates an instance of <see cref="IFdt12XDeviceTypeVariant"/>.
        /// </summary>
        /// <param name="fdt12XDeviceTypeVariant"></param>
        /// <returns></returns>
        public IFdt12XDeviceTypeVariant CreateFdt12XDeviceTypeVariant(ContainerFdt12XDeviceTypeVariant fdt12XDeviceTypeVariant)
        {
            return new Fdt12XDeviceTypeVariant(Host, fdt12XDeviceTypeVariant);
        }

#endregion

#region CreateFdtNetworkTopology

        /// <summary>
        /// Creates an instance of <see cref="IFdtNetworkTopology"/>.
        /// </summary>
        /// <param name="fdtProject"></param>
        /// <param name="runtimeFrameTopology"></param>
        /// <returns></returns>
        public virtual IFdtNetworkTopology CreateFdtNetworkTopology(IFdtProject fdtProject, ContainerTopology runtimeFrameTopology)
        {
            return new FdtNetworkTopology(Host, fdtProject, runtimeFrameTopology);
        }

#endregion

#region CreateFdtNetworkTopologyNodeBlock

        /// <summary>
        /// Creates an instance of <see cref="IFdtNetworkTopologyNodeBlock"/>.
        /// </summary>
        /// <param name="blockProxy"></param>
        /// <returns></returns>
        public IFdtNetworkTopologyNodeBlock CreateFdtNetworkTopologyNodeBlock(IDtmProxy blockProxy)
        {
            // Block nodes get an empty tag instead of one taken from the proxy. blockProxy is
            // therefore never read here and is not checked.
            string tag = string.Empty;
            return new FdtNetworkTopologyNodeBlock(Host, tag, blockProxy);
        }

#endregion

#region CreateFdtNetworkTopologyNodeModule

        /// <summary>
        /// Creates an instance of <see cref="IFdtNetworkTopologyNodeModule"/>.
        /// </summary>
        /// <param name="moduleProxy"></param>
        /// <returns></returns>
        public IFdtNetworkTopologyNodeModule CreateFdtNetworkTopologyNodeModule(IDtmModuleProxy moduleProxy)
        {
            // Module nodes likewise get an empty tag, and moduleProxy is passed on unchecked.
            string tag = string.Empty;
            return new FdtNetworkTopologyNodeModule(Host, tag, moduleProxy);
        }

#endregion

#region CreateFdtNetworkTopologyNodeProcessChannel

        /// <summary>
        /// Creates an instance of <see cref="IFdtNetworkTopologyNodeProcessChannel"/>.
        /// </summary>
        /// <param name="processChannelProxy"></param>
        /// <returns></returns>
        public IFdtNetworkTopologyNodeProcessChannel CreateFdtNetworkTopologyNodeProcessChannel(IDtmProcessChannelProxy processChannelProxy)
        {
            // The guard is needed because the tag is read through the proxy before the node is
            // built. A null argument would otherwise fail with a NullReferenceException instead of
            // naming the parameter.
            if (processChannelProxy == null)
            {
                throw new ArgumentNullException("processChannelProxy");
            }

            // The node's tag is the channel ID of the runtime process channel behind the wrapper
            // proxy. For example, a channel whose ChannelID is "Ch1" yields a node tagged "Ch1".
            string tag = processChannelProxy.FdtProcessChannelProxy.ChannelID;
            return new FdtNetworkTopologyNodeProcessChannel(Host, tag, processChannelProxy);
        }

#endregion

#region CreateUserInformation

        /// <summary>
        /// Creates an instance of <see cref="IUserInformation"/>.
        /// </summary>
        /// <param name="userInformation"></param>
        /// <returns></returns>
        public IUserInformation CreateUserInformation(ContainerUserInformation userInformation)
        {
            // Unlike most wrappers, user information and the FDT version below are built without
            // the host. They get only the runtime object.
            return new UserInformation(userInformation);
        }

#endregion

#region CreateFdtVersion

        /// <summary>
        /// Creates an instance of <see cref="IFdtVersion"/>.
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public IFdtVersion CreateFdtVersion(ContainerFDTVersion version)
        {
            // The runtime version object is wrapped as given; no parsing or comparison happens
            // here.
            return new FdtVersion(version);
        }

#endregion

#region CreateFdtNetworkTopologyNodeCommChannel

        /// <summary>
        /// Creates an instance of <see cref="IFdtNetworkTopologyNodeCommChannel"/>.
        /// </summary>
        /// <param name="runtimeFrameCommChannelProxy"></param>
        /// <returns></returns>
        public IFdtNetworkTopologyNodeCommChannel CreateFdtNetworkTopologyNodeCommChannel(ContainerCommChannelProxy runtimeFrameCommChannelProxy)
        {
            // Checked for the same reason as the process channel: the tag is read from this object
            // before the node is constructed.
            if (runtimeFrameCommChannelProxy == null)
            {
                throw new ArgumentNullException("runtimeFrameCommChannelProxy");
            }

            // The tag comes straight from the runtime comm channel proxy's ChannelID, one level
            // shallower than for process channels, which go through a wrapper proxy first.
            string tag = runtimeFrameCommChannelProxy.ChannelID;
            return new FdtNetworkTopologyNodeCommChannel(Host, tag, runtimeFrameCommChannelProxy);
        }

#endregion

#region CreateFdtNetworkTopologyNodeDtmComm

        /// <summary>
        /// Creates an instance of <see cref="IFdtNetworkTopologyNodeDtmComm"/>.
        /// </summary>
        /// <param name="runtimeFrameDtmListItem"></param>
        /// <param name="runtimeFrameDtmTopologyNode"></param>
        /// <returns></returns>
        public virtual IFdtNetworkTopologyNodeDtmComm CreateFdtNetworkTopologyNodeDtmComm(ContainerDTMListItem runtimeFrameDtmListItem, ContainerDTMTopologyNode runtimeFrameDtmTopologyNode)
        {
            // Only the list item is checked, because the tag is built from it. The topology node
            // argument goes to the wrapper as given, null included.
            if (runtimeFrameDtmListItem == null)
            {
                throw new ArgumentNullException("runtimeFrameDtmListItem");
            }

            // The tag is a resource format string filled with the item's TAG as argument {0} and
            // the Name of its DTM type info as argument {1}. It is formatted with the installed UI
            // culture rather than the current thread culture. The device and gateway creators
            // below build their tags the same way, so editing that resource changes the tags of
            // all three node kinds.
            string tag = string.Format(System.Globalization.CultureInfo.InstalledUICulture, Properties.Resources.DefaultNetworkTopologyNodeFormatTag_DeviceTypeName_, runtimeFrameDtmListItem.TAG, runtimeFrameDtmListItem.DTMTypeInfo.Name);
            return new FdtNetworkTopologyNodeDtmComm(Host, tag, runtimeFrameDtmListItem, runtimeFrameDtmTopologyNode);
        }

#endregion

#region CreateFdtNetworkTopologyNodeDtmDevice

        /// <summary>
        /// Creates an instance of <see cref="IFdtNetworkTopologyNodeDtmDevice"/>.
        /// </summary>
        /// <param name="runtimeFrameDtmListItem"></param>
        /// <param name="runtimeFrameDtmTopologyNode"></param>
        /// <returns></returns>
        public virtual IFdtNetworkTopologyNodeDtmDevice CreateFdtNetworkTopologyNodeDtmDevice(ContainerDTMListItem runtimeFrameDtmListItem, ContainerDTMTopologyNode runtimeFrameDtmTopologyNode)
        {
            // Same precondition as the comm node: the list item is required, and the topology node
            // is not checked.
            if (runtimeFrameDtmListItem == null)
            {
                throw new ArgumentNullException("runtimeFrameDtmListItem");
            }

            // Same tag rule as the comm node. Only the wrapper class differs.
            string tag = string.Format(System.Globalization.CultureInfo.InstalledUICulture, Properties.Resources.DefaultNetworkTopologyNodeFormatTag_DeviceTypeName_, runtimeFrameDtmListItem.TAG, runtimeFrameDtmListItem.DTMTypeInfo.Name);
            return new FdtNetworkTopologyNodeDtmDevice(Host, tag, runtimeFrameDtmListItem, runtimeFrameDtmTopologyNode);
        }

#endregion

#region CreateFdtNetworkTopologyNodeDtmGateway

        /// <summary>
        /// Creates an instance of <see cref="IFdtNetworkTopologyNodeDtmGateway"/>.
        /// </summary>
        /// <param name="runtimeFrameDtmListItem"></param>
        /// <param name="runtimeFrameDtmTopologyNode"></param>
        /// <returns></returns>
        public virtual IFdtNetworkTopologyNodeDtmGateway CreateFdtNetworkTopologyNodeDtmGateway(ContainerDTMListItem runtimeFrameDtmListItem, ContainerDTMTopologyNode runtimeFrameDtmTopologyNode)
        {
            // Same precondition as the comm and device nodes.
            if (runtimeFrameDtmListItem == null)
            {
                throw new ArgumentNullException("runtimeFrameDtmListItem");
            }

            // Same tag rule again, so comm, device and gateway nodes for one list item carry
            // identical tags.
            string tag = string.Format(System.Globalization.CultureInfo.InstalledUICulture, Properties.Resources.DefaultNetworkTopologyNodeFormatTag_DeviceTypeName_, runtimeFrameDtmListItem.TAG, runtimeFrameDtmListItem.DTMTypeInfo.Name);
            return new FdtNetworkTopologyNodeDtmGateway(Host, tag, runtimeFrameDtmListItem, runtimeFrameDtmTopologyNode);
        }

#endregion

#region CreateFdtNetworkTopologyNodeHostPC

        /// <summary>
        /// Creates an instance of <see cref="IFdtNetworkTopologyNodeHostPC"/>.
        /// </summary>
        /// <returns></returns>
        public virtual IFdtNetworkTopologyNodeHostPC CreateFdtNetworkTopologyNodeHostPC()
        {
            // The host PC node has no runtime object behind it. Its name comes from the
            // HostPcNodeName resource.
            return new FdtNetworkTopologyNodeHostPC(Host, Properties.Resources.HostPcNodeName);
        }

#endregion

#region CreateFdtProject

        /// <summary>
        /// Creates an instance of <see cref="IFdtProject"/>.
        /// </summary>
        /// <param name="fdtContainer"></param>
        /// <param name="runtimeFrameFdtProject"></param>
        /// <returns></returns>
        public virtual IFdtProject CreateFdtProject(IFdtContainer fdtContainer, FdtContainerFrameProject runtimeFrameFdtProject)
        {
            // Virtual, so a derived factory can supply its own project class. The container and
            // runtime project are passed through unchecked.
            return new FdtProject(Host, fdtContainer, runtimeFrameFdtProject);
        }

#endregion

#region CreateFdtHelpInfo

        /// <summary>
        /// Creates an instance of <see cref="IHelpInfo"/>.
        /// </summary>
        /// <param name="runtimeFrameHelpInfo"></param>
        /// <returns></returns>
        public virtual IHelpInfo CreateHelpInfo(ContainerHelpInfo runtimeFrameHelpInfo)
        {
            // Virtual, so help info wrapping can be replaced in a subclass. The runtime help info
            // is wrapped as given.
            return new HelpInfo(Host, runtimeFrameHelpInfo);
        }

#endregion

#region CreateIdentAttribute

        /// <summary>
        /// Creates an instance of <see cref="IIdentAttributeItem"/>.
        /// </summary>
        /// <param name="runtimeFrameIdentAttribute"></param>
        /// <returns></returns>
        public virtual IIdentAttributeItem CreateIdentAttribute(ContainerIdentAttribute runtimeFrameIdentAttribute)
        {
            // Virtual, like the other overridable creators. The runtime attribute is wrapped
            // without a check.
            return new IdentAttributeItem(Host, runtimeFrameIdentAttribute);
        }
#endregion

#region CreateScanIdentificationInfo

        /// <summary>
        /// Creates an instance of <see cref="IScanIdentificationInfo"/>.
        /// </summary>
        /// <param name="runtimeFrameScanIdentificationInfo"></param>
        /// <returns></returns>
        public IScanIdentificationInfo CreateScanIdentificationInfo(ContainerScanIdentificationInfo runtimeFrameScanIdentificationInfo)
        {
            // The alias names the local scanning wrapper, which keeps it apart from the runtime
            // type of the same name imported for the parameter.
            return new LocalScanIdentificationInfo(Host, runtimeFrameScanIdentificationInfo);
        }

#endregion

#region CreateScanResult

        /// <summary>
        /// Creates an instance of <see cref="IScanResult"/>.
        /// </summary>
        /// <param name="runtimeFrameScanResult"></param>
        /// <returns></returns>
        public IScanResult CreateScanResult(ContainerScanResult runtimeFrameScanResult)
        {
            // Both 'as' casts run before any test. Each yields null when the result is of another
            // type or is itself null.
            FdtContainerIFdt12xScanResult fdt12XScanResult = runtimeFrameScanResult as FdtContainerIFdt12xScanResult;
            FdtContainerIFdt2ScanResult fdt2ScanResult = runtimeFrameScanResult as FdtContainerIFdt2ScanResult;

            // The FDT 1.2.x branch is tested first, so an object that matches both runtime types
            // becomes a 1.2.x wrapper.
            if(fdt12XScanResult != null)
            {
                return new LocalFdt12xScanResult(Host, fdt12XScanResult);
            }
            else if (fdt2ScanResult != null)
            {
                // Reached only when the result is an FDT 2 scan result and not an FDT 1.2.x one.
                return new LocalFdt2ScanResult(Host, fdt2ScanResult);
            }
            else
            {
                // A scan result of any other runtime type, or a null argument, yields null rather
                // than an exception, so callers have to check the return value.
                return null;
            }
        }

#endregion

#endregion Implementation of IFdtContainerWrapperFactory

        #region Properties

        /// <summary>
        /// The Host object for the wrappers.
        /// </summary>
        public IFdtContainerHost Host
        {
            // Exposes the constructor's host. Every creator above reads the host through this
            // property rather than the field.
            get
            {
                return host;
            }
        }

#endregion
    }
}
