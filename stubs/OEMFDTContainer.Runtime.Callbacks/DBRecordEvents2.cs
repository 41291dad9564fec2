// Stand-in for the FDT container runtime's record event source (OEMFDTContainer.Runtime.Callbacks.DBRecordEvents2).
namespace OEMFDTContainer.Runtime.Callbacks
{
    using System;

    /// <summary>Raises the lock and data change events of a record.</summary>
    public class DBRecordEvents2
    {
        /// <summary>Raised when the record has been locked.</summary>
        public event Action<object, UserInformation> Locked;

        /// <summary>Raised when the record has been unlocked.</summary>
        public event Action<object, UserInformation> Unlocked;

        /// <summary>Raised when data of the record have changed (sender, user, changed data, change info).</summary>
        public event Action<object, UserInformation, string, string> DataChanged;

        /// <summary>Raises <see cref="Locked"/>.</summary>
        public void OnLocked(object sender, UserInformation userInformation)
        {
            this.Locked?.Invoke(sender, userInformation);
        }

        /// <summary>Raises <see cref="Unlocked"/>.</summary>
        public void OnUnlocked(object sender, UserInformation userInformation)
        {
            this.Unlocked?.Invoke(sender, userInformation);
        }

        /// <summary>Raises <see cref="DataChanged"/>.</summary>
        public void OnDataChanged(object sender, UserInformation userInformation, string changedData, string changeInfo)
        {
            this.DataChanged?.Invoke(sender, userInformation, changedData, changeInfo);
        }
    }
}
