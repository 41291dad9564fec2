// Stand-in for the FDT container runtime's DTM node of a topology (OEMFDTContainer.Runtime.IDTMTopologyNode).
namespace OEMFDTContainer.Runtime
{
    using System.Collections.Generic;

    /// <summary>The FDT container runtime's DTM node of a topology.</summary>
    public interface IDTMTopologyNode : ITopologyNode
    {
        /// <summary>Gets the parent nodes.</summary>
        IEnumerable<ITopologyNode> ParentNodes { get; }

        /// <summary>Gets the id of the channel of a parent the DTM is connected to.</summary>
        /// <param name="parentId">The parent DTM id.</param>
        /// <returns>The channel id.</returns>
        string GetCommChannelID(string parentId);
    }
}
