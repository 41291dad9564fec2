// Stand-in for the FDT container runtime's topology of a project (OEMFDTContainer.Runtime.ITopology).
namespace OEMFDTContainer.Runtime
{
    using System.Collections.Generic;

    /// <summary>The FDT container runtime's topology of a project.</summary>
    public interface ITopology
    {
        /// <summary>Gets the events.</summary>
        TopologyEvents Events { get; }

        /// <summary>Gets all nodes.</summary>
        IEnumerable<ITopologyNode> AllNodes { get; }

        /// <summary>Gets the root nodes.</summary>
        IEnumerable<ITopologyNode> RootNodes { get; }

        /// <summary>Adds a DTM below a channel of a parent DTM.</summary>
        /// <param name="dtmId">The DTM id.</param>
        /// <param name="parentDtmId">The parent DTM id.</param>
        /// <param name="channelId">The channel id.</param>
        /// <param name="validate">True to have the parent check the DTM.</param>
        /// <returns>The node.</returns>
        IDTMTopologyNode AddDTM(string dtmId, string parentDtmId, string channelId, bool validate);

        /// <summary>Adds a root DTM.</summary>
        /// <param name="dtmId">The DTM id.</param>
        /// <param name="attributes">The attributes, or null.</param>
        /// <param name="parentModuleId">The parent module id, or null.</param>
        /// <returns>The node.</returns>
        IDTMTopologyNode AddDTM(string dtmId, string attributes, string parentModuleId);

        /// <summary>Removes a DTM from below a parent.</summary>
        /// <param name="dtmId">The DTM id.</param>
        /// <param name="parentDtmId">The parent DTM id.</param>
        /// <param name="validate">True to have the parent check the removal.</param>
        void RemoveDTM(string dtmId, string parentDtmId, bool validate);

        /// <summary>Asks whether a DTM may be removed from below a parent.</summary>
        /// <param name="dtmId">The DTM id.</param>
        /// <param name="parentDtmId">The parent DTM id.</param>
        /// <returns>True when it may.</returns>
        bool ValidateRemoveDTM(string dtmId, string parentDtmId);
    }
}
