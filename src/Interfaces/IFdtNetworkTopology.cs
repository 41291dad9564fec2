namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Collections.Generic;
    using LANLAVAN.BRAMENO.Progress;
    using OEMFDTContainer.Runtime;
    using global::Fdt.Dtm;

    /// <summary>
    /// The network topology of a project.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtNetworkTopology : IProgressProvider, IDisposable
    {
        /// <summary>
        /// Gets the project.
        /// </summary>
        IFdtProject FdtProject { get; }

        /// <summary>
        /// Gets the root node, the Host PC.
        /// </summary>
        IFdtNetworkTopologyNodeHostPC HostPC { get; }

        /// <summary>
        /// Checks that another device DTM may be added; throws if the limit is reached.
        /// </summary>
        /// <param name="showMessage">Whether the user is told when the limit is reached.</param>
        void CheckForDeviceDtmLimit(bool showMessage);

        /// <summary>
        /// Gets a value indicating whether the communication DTM limit is reached.
        /// </summary>
        bool CommDtmLimitReached { get; }

        /// <summary>
        /// Gets the communication DTMs.
        /// </summary>
        IEnumerable<IFdtNetworkTopologyNodeDtmComm> CommDtms { get; }

        /// <summary>
        /// Gets a value indicating whether the device DTM limit is reached.
        /// </summary>
        bool DeviceDtmLimitReached { get; }

        /// <summary>
        /// Gets the device DTMs.
        /// </summary>
        IEnumerable<IFdtNetworkTopologyNodeDtmDevice> DeviceDtms { get; }

        /// <summary>
        /// Gets the DTMs.
        /// </summary>
        IEnumerable<IFdtNetworkTopologyNodeDtm> Dtms { get; }

        /// <summary>
        /// Gets the FDT container.
        /// </summary>
        IFdtContainer FdtContainer { get; }

        /// <summary>
        /// Gets a value indicating whether the gateway DTM limit is reached.
        /// </summary>
        bool GatewayDtmLimitReached { get; }

        /// <summary>
        /// Gets the gateway DTMs.
        /// </summary>
        IEnumerable<IFdtNetworkTopologyNodeDtmGateway> GatewayDtms { get; }

        /// <summary>
        /// Gets the host.
        /// </summary>
        IFdtContainerHost Host { get; }

        /// <summary>
        /// Gets the runtime frame topology.
        /// </summary>
        OEMFDTContainer.Runtime.ITopology RuntimeFrameTopology { get; }

        /// <summary>
        /// Shows a warning and then throws FdtException when the limit is reached; otherwise returns
        /// without effect. The showMessage argument is not read, so the message is always displayed.
        /// </summary>
        void CheckForCommDtmLimit(bool showMessage);

        /// <summary>
        /// Throws only when the device and gateway limits are both reached; reaching just one of them
        /// passes.
        /// </summary>
        void CheckForGatewayAndDeviceDtmLimit(bool showMessage);

        /// <summary>
        /// Uses a generic message without the limit value. Categories that DtmLimitReached treats as
        /// unlimited never throw here.
        /// </summary>
        void CheckForDtmLimit(bool showMessage, DtmCategory dtmCategory);

        /// <summary>
        /// Dtm node exists(string dtm id.
        /// </summary>
        bool DtmNodeExists(string dtmId);

        /// <summary>
        /// Find dtm network topology node by dtm id(string dtm id.
        /// </summary>
        IFdtNetworkTopologyNodeDtm FindDtmNetworkTopologyNodeByDtmId(string dtmId);

        /// <summary>
        /// Asks every root node even after one has refused, so all of them get the chance to prepare.
        /// Returns true when there are no root nodes.
        /// </summary>
        bool PrepareForShutdown(bool force);

        /// <summary>
        /// Removes a node with the nodes below it.
        /// </summary>
        /// <param name="node">The node.</param>
        void RemoveNode(ITreeNode node);
    }
}
