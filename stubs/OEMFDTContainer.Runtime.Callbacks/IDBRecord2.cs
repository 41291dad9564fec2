// Stand-in for the FDT container runtime's callback interface of a storage record (OEMFDTContainer.Runtime.Callbacks.IDBRecord2).
namespace OEMFDTContainer.Runtime.Callbacks
{
    /// <summary>A record of the frame's storage that can be locked.</summary>
    public interface IDBRecord2
    {
        /// <summary>Gets the events of the record.</summary>
        DBRecordEvents2 Events { get; }

        /// <summary>Gets a value indicating whether the record is locked.</summary>
        bool IsLocked { get; }

        /// <summary>Locks the record for a user; returns false and the holder when it is locked already.</summary>
        bool Lock(UserInformation userInformation, out UserInformation lockedByUser);

        /// <summary>Releases the lock.</summary>
        void Unlock();
    }
}
