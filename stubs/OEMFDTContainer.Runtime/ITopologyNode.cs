// Stand-in for the FDT container runtime's node of a topology (OEMFDTContainer.Runtime.ITopologyNode).
namespace OEMFDTContainer.Runtime
{
    /// <summary>The FDT container runtime's node of a topology.</summary>
    public interface ITopologyNode
    {
        /// <summary>Gets the id of the node (the DTM id).</summary>
        string NodeID { get; }
    }
}
