// Stand-in for the FDT container runtime's DTM record callback (OEMFDTContainer.Runtime.Callbacks.IDTMRecord2).
namespace OEMFDTContainer.Runtime.Callbacks
{
    /// <summary>The stored data of one DTM.</summary>
    public interface IDTMRecord2 : IDBRecord2
    {
        /// <summary>Gets the DTM id.</summary>
        string DTMID { get; }

        /// <summary>Gets the instance data.</summary>
        IDTMInstanceData InstanceData { get; }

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
