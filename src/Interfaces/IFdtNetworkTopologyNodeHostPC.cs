using LANLAVAN.BRAMENO.Progress;
using System.Collections.Generic;
using System;
namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The root node of a network topology, under which the communication DTMs sit.
    /// </summary>
    public interface IFdtNetworkTopologyNodeHostPC : IFdtNetworkTopologyNode, LANLAVAN.BRAMENO.Progress.IProgressProvider
    {
        /// <summary>
        /// Adds a communication DTM.
        /// </summary>
        /// <param name="dtmDeviceType">The device type of the DTM.</param>
        /// <returns>The new node.</returns>
        IFdtNetworkTopologyNodeDtmComm AddCommDtm(IDtmDeviceTypeInfo dtmDeviceType);

        /// <summary>
        /// Gets the communication DTMs.
        /// </summary>
        /// <value>
        /// The communication DTMs.
        /// </value>
        IEnumerable<IFdtNetworkTopologyNodeDtmComm> CommDtms { get; }

        /// <summary>
        /// Adds a new communication DTM to the tree.
        /// </summary>
        /// <returns>
        /// The new communication DTM node
        /// </returns>
        /// <exception cref="FdtException">
        /// Thrown on all errors.
        /// </exception>
        IFdtNetworkTopologyNodeDtmComm AddCommDtm();

        /// <summary>
        /// Imports the DTM.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="dtmNode">The DtmNode.</param>
        /// <returns>Newly added DTM.</returns>
        IFdtNetworkTopologyNodeDtmComm ImportDtm(string name, global::Fdt.Frame.ImportExport.DtmNode dtmNode);
    }
}
