// Stand-in for the FDT container runtime's DTM instance data record callback (OEMFDTContainer.Runtime.Callbacks.IDTMInstanceDataRecord).
namespace OEMFDTContainer.Runtime.Callbacks
{
    /// <summary>One keyed data block of a DTM instance.</summary>
    public interface IDTMInstanceDataRecord : IDBRecord2
    {
        /// <summary>Gets or sets the descriptor.</summary>
        string Descriptor { get; set; }

        /// <summary>Gets the key.</summary>
        string Key { get; }

        /// <summary>Reads the data.</summary>
        byte[] ReadData();

        /// <summary>Writes the data.</summary>
        void WriteData(byte[] data);
    }
}
