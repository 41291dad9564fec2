// Stand-in for the FDT container runtime's DTM table callback (OEMFDTContainer.Runtime.Callbacks.IDTMTable2).
namespace OEMFDTContainer.Runtime.Callbacks
{
    /// <summary>The DTM records of a project.</summary>
    public interface IDTMTable2
    {
        /// <summary>Gets the record of a DTM id.</summary>
        IDTMRecord2 this[string dtmId] { get; }

        /// <summary>Gets the record at an index.</summary>
        IDTMRecord2 this[int index] { get; }

        /// <summary>Adds a DTM record.</summary>
        IDTMRecord2 Add(string dtmId);

        /// <summary>Gets the number of records.</summary>
        int Count();

        /// <summary>Removes a DTM record.</summary>
        void RemoveDTM(string dtmId);
    }
}
