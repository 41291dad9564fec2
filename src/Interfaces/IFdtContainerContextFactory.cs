namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using OEMFDTContainer.Runtime.Callbacks;

    /// <summary>
    /// Makes the objects the container runtime calls back: storage records and tables, environment and managers.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtContainerContextFactory
    {
        /// <summary>
        /// Makes the CLR extension manager, or gives <c>null</c>.
        /// </summary>
        /// <returns>The manager.</returns>
        IClrExtensionManager CreateClrExtensionManager();

        /// <summary>
        /// Makes the storage adapter.
        /// </summary>
        /// <returns>The adapter.</returns>
        IDBAdapter2 CreateDbAdapter2();

        /// <summary>
        /// Makes the DTM callback interceptor, or gives <c>null</c> when callbacks are not intercepted.
        /// </summary>
        /// <returns>The interceptor.</returns>
        IDTMCallbackInterceptor CreateDtmCallbackInterceptor();

        /// <summary>
        /// Makes the record of the DTM catalog.
        /// </summary>
        /// <returns>The record.</returns>
        IDTMCatalogRecord2 CreateDtmCatalogRecord2();

        /// <summary>
        /// Makes the instance data of a DTM row.
        /// </summary>
        /// <param name="dtmInstanceDataRow">The row.</param>
        /// <returns>The instance data.</returns>
        IDTMInstanceData CreateDtmInstanceData(FdtProjectDataSet.DtmInstanceDataRow dtmInstanceDataRow);

        /// <summary>
        /// Makes the record of an instance data row.
        /// </summary>
        /// <param name="dtmInstanceDataRecordRow">The row.</param>
        /// <returns>The record.</returns>
        IDTMInstanceDataRecord CreateDtmInstanceDataRecord(FdtProjectDataSet.DtmInstanceDataRecordRow dtmInstanceDataRecordRow);

        /// <summary>
        /// Makes the record of a DTM row.
        /// </summary>
        /// <param name="dtmRow">The row.</param>
        /// <returns>The record.</returns>
        IDTMRecord2 CreateDtmRecord(FdtProjectDataSet.DtmRow dtmRow);

        /// <summary>
        /// Makes the DTM table of a project.
        /// </summary>
        /// <param name="dtmDataTable">The table.</param>
        /// <returns>The DTM table.</returns>
        IDTMTable2 CreateDtmTable(FdtProjectDataSet.DtmDataTable dtmDataTable);

        /// <summary>
        /// Makes the communication channels of the environment, or gives <c>null</c>.
        /// </summary>
        /// <returns>The channels.</returns>
        IEnvironmentCommChannels CreateEnvironmentCommChannels();

        /// <summary>
        /// Makes the user interface of the environment.
        /// </summary>
        /// <returns>The user interface.</returns>
        IEnvironmentGui CreateEnvironmentGui();

        /// <summary>
        /// Makes the multi-user environment, or gives <c>null</c>.
        /// </summary>
        /// <returns>The environment.</returns>
        IMultiUserEnvironment CreateMultiuserEnvironment();

        /// <summary>
        /// Makes the record of a project row.
        /// </summary>
        /// <param name="projectRow">The row.</param>
        /// <returns>The record.</returns>
        IProjectRecord2 CreateProjectRecord(FdtProjectDataSet.ProjectRow projectRow);

        /// <summary>
        /// Makes the record of a topology row.
        /// </summary>
        /// <param name="topologyRow">The row.</param>
        /// <returns>The record.</returns>
        ITopologyRecord2 CreateTopologyRecord(FdtProjectDataSet.TopologyRow topologyRow);

        /// <summary>
        /// Makes the topology table of a project.
        /// </summary>
        /// <param name="topologyDataTable">The table.</param>
        /// <returns>The topology table.</returns>
        ITopologyTable2 CreateTopologyTable(FdtProjectDataSet.TopologyDataTable topologyDataTable);

        /// <summary>
        /// Creates the default manager of the stored DTM catalog.
        /// </summary>
        IFdtDtmCatalogManager CreateDefaultFdtDtmCatalogManager();

        /// <summary>
        /// Creates the default manager of the stored projects.
        /// </summary>
        IFdtProjectManager CreateDefaultFdtProjectManager();

        /// <summary>
        /// Creates the default user information, wrapped.
        /// </summary>
        IUserInformation CreateDefaultUserInformation();

        /// <summary>
        /// Creates the environment handed to the runtime.
        /// </summary>
        IEnvironment CreateEnvironment();

        /// <summary>
        /// Creates the configuration of the container runtime.
        /// </summary>
        IFdtContainerConfiguration CreateFdtContainerConfiguration();

        /// <summary>
        /// Creates the context handed to the runtime.
        /// </summary>
        IFdtContainerContext CreateFdtContainerContext();

        /// <summary>
        /// Creates the limits of the network topology.
        /// </summary>
        IFdtTopologyConfiguration CreateFdtTopologyConfiguration();

        /// <summary>
        /// Creates the listener of the runtime's log events.
        /// </summary>
        ILogEventListener CreateLogEventListener();
    }
}
