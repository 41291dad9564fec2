namespace LANLAVAN.BRAMENO.Fdt.DefaultContext
{
    using System;
    using LANLAVAN.BRAMENO.Fdt.DefaultContext.Exceptions;
    using LANLAVAN.BRAMENO.Fdt.Properties;
    using OEMFDTContainer.Runtime;
    using OEMFDTContainer.Runtime.Callbacks;

    /// <summary>
    /// Represents a general db record.
    /// </summary>
    [CLSCompliant(false)]
    public class DbRecord2 : IDBRecord2
    {
        private readonly DBRecordEvents2 events2;
        private readonly IFdtContainerHost host;
        /// <summary>
        /// Guards lockingUserInformation for IsLocked and Lock.
        /// </summary>
        private readonly object userInformationLock = new object();

        /// <summary>
        /// Null means unlocked, so the lock state and its owner are one field.
        /// </summary>
        private UserInformation lockingUserInformation;

        /// <summary>
        /// Initializes a new instance of the <see cref="DbRecord2"/> class.
        /// </summary>
        /// <param name="host">The parent host of this object.</param>
        public DbRecord2(IFdtContainerHost host)
        {
            this.host = host;
            this.events2 = new DBRecordEvents2();
            this.lockingUserInformation = null;
        }

        /// <summary>
        /// Gets object that provides event facilities for access conflicts control and
        /// data change tracking.
        /// </summary>
        public DBRecordEvents2 Events
        {
            get { return this.events2; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is locked.
        /// Provides information about the current state of the lock.
        /// <c>True</c> if the record is locked.
        /// <c>False</c> if the record is unlocked.
        /// </summary>
        public bool IsLocked
        {
            get
            {
                lock (this.userInformationLock)
                {
                    return this.lockingUserInformation != null;
                }
            }
        }

        /// <summary>
        /// Gets Host
        /// </summary>
        /// <value>
        /// Parent host instance.
        /// </value>
        public IFdtContainerHost Host
        {
            get { return this.host; }
        }

        /// <summary>
        /// Requests locking of the corresponding record with a description of the user accessing the record.
        /// A combination of Lock() with RecordLocked event allows a notification about locks attempts and
        /// the reset of pending requests by the lock owner.
        /// </summary>
        /// <param name="userInformation">The user information.</param>
        /// <param name="lockedByUser">The UserInformation descriptor that owns the lock or <c>null</c>.</param>
        /// <returns>
        /// True if the requested lock
        /// was successful.
        /// </returns>
        public bool Lock(UserInformation userInformation, out UserInformation lockedByUser)
        {
            var locked = false;

            lock (this.userInformationLock)
            {
                // This reports the owner before the call, so it is null whenever the lock was
                // free, including when this call takes the lock.
                lockedByUser = this.lockingUserInformation;

                // IsLocked enters the same monitor again. Monitor locks are reentrant, so this
                // does not block.
                if (!this.IsLocked)
                {
                    // A null userInformation returns true but leaves the record unlocked, because
                    // null means unlocked.
                    this.lockingUserInformation = userInformation;
                    locked = true;
                }
            }

            // The event is raised after the monitor is left, so handlers run without holding
            // userInformationLock.
            if (locked)
            {
                this.events2.OnLocked(this, this.lockingUserInformation);
            }

            return locked;
        }

        /// <summary>
        /// Informs the consumer that data are changed.
        /// uses <see cref="DBRecordEvents2"/> OnDataChanged method.
        /// </summary>
        /// <param name="changedData">
        /// description of the data section that was changed.
        /// The content depends on the particular object. A valid format is multi-part strings
        /// with each part delimited by a colon or comma.
        /// </param>
        /// <param name="changeInfo">
        /// For internal use only -
        /// GUI feature provides no meaning.
        /// </param>
        public void TriggerDataChangedEvent(string changedData, string changeInfo)
        {
            // The current lock owner goes with the event. It is null when the record is unlocked.
            this.events2.OnDataChanged(this, this.lockingUserInformation, changedData, changeInfo);
        }

        /// <summary>
        /// Notifies that the lock that is owned by the caller should be released.
        /// </summary>
        /// <exception cref="UnlockRecordException">
        /// if the record has not been locked.
        /// </exception>
        public void Unlock()
        {
            // Any caller can unlock. The owner is not compared with the caller.
            if (!this.IsLocked)
            {
                throw new UnlockRecordException(Resources.RecordHasNotBeenLocked);
            }

            // The owner is captured before clearing so the Unlocked event can still say who held
            // the lock.
            UserInformation lockingUserInfo = this.lockingUserInformation;
            this.lockingUserInformation = null;
            this.events2.OnUnlocked(this, lockingUserInfo);
        }
    }
}
