// Stand-in for the FDT container runtime's topology table callback (OEMFDTContainer.Runtime.Callbacks.ITopologyTable2).
namespace OEMFDTContainer.Runtime.Callbacks
{
    /// <summary>The topology records of a project.</summary>
    public interface ITopologyTable2
    {
        /// <summary>Gets the record of a node id.</summary>
        ITopologyRecord2 this[string nodeId] { get; }

        /// <summary>Gets the record at an index.</summary>
        ITopologyRecord2 this[int index] { get; }

        /// <summary>Gets the number of rows, deleted ones included.</summary>
        int Count();

        /// <summary>Adds a topology record.</summary>
        ITopologyRecord2 Add(string nodeId);

        /// <summary>Removes the record of a node.</summary>
        void Remove(string nodeId);
    }
}
