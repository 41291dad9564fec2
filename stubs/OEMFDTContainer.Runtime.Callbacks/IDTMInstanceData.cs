// Stand-in for the FDT container runtime's DTM instance data callback (OEMFDTContainer.Runtime.Callbacks.IDTMInstanceData).
namespace OEMFDTContainer.Runtime.Callbacks
{
    using System;

    /// <summary>The instance data records of a DTM.</summary>
    public interface IDTMInstanceData : IDBRecord2
    {
        /// <summary>Gets or sets the format id.</summary>
        Guid FormatId { get; set; }

        /// <summary>Gets the record of a key.</summary>
        IDTMInstanceDataRecord this[string key] { get; }

        /// <summary>Gets the record at an index.</summary>
        IDTMInstanceDataRecord this[int index] { get; }

        /// <summary>Adds a record.</summary>
        IDTMInstanceDataRecord AddRecord(string key);

        /// <summary>Gets the number of records.</summary>
        int Count();

        /// <summary>Removes a record.</summary>
        void RemoveRecord(string key);
    }
}
