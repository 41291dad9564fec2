// Stand-in for the FDT container runtime's topology record callback (OEMFDTContainer.Runtime.Callbacks.ITopologyRecord2).
namespace OEMFDTContainer.Runtime.Callbacks
{
    /// <summary>The stored data of one topology node.</summary>
    public interface ITopologyRecord2 : IDBRecord2
    {
        /// <summary>Gets the node id.</summary>
        string NodeID { get; }

        /// <summary>Loads the custom attributes.</summary>
        string LoadCustomAttributes();

        /// <summary>Loads the engineering data.</summary>
        byte[] LoadEngineeringData();

        /// <summary>Saves the custom attributes.</summary>
        void SaveCustomAttributes(string customAttributesData);

        /// <summary>Saves the engineering data.</summary>
        void SaveEngineeringData(byte[] engineeringData);
    }
}
