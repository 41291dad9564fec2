namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Collections.Generic;
    using LANLAVAN.BRAMENO.Progress;

    /// <summary>
    /// The host PC: the root node of the network topology, holding the communication DTMs.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtNetworkTopologyNodeHostPC : IFdtNetworkTopologyNode, IProgressProvider
    {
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
        /// Adds a new communication DTM to the tree.
        /// </summary>
        /// <param name="dtmDeviceTypeInfo">The DTM device type information.</param>
        /// <returns>
        /// The new communication DTM node
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// Thrown if dtmDeviceTypeInfo argument is null.
        /// </exception>
        /// <exception cref="LANLAVAN.BRAMENO.Fdt.Exceptions.FdtException">
        /// Thrown on all other errors.
        /// </exception>
        IFdtNetworkTopologyNodeDtmComm AddCommDtm(IDtmDeviceTypeInfo dtmDeviceTypeInfo);

        /// <summary>
        /// Imports the DTM.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="dtmNode">The DtmNode.</param>
        /// <returns>Newly added DTM.</returns>
        IFdtNetworkTopologyNodeDtmComm ImportDtm(string name, global::Fdt.Frame.ImportExport.DtmNode dtmNode);
    }
}
