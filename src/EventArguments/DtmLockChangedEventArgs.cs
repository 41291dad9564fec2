namespace LANLAVAN.BRAMENO.Fdt.EventArguments
{
    using System;

    /// <summary>
    /// Tells that the lock of the DTM has changed.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmLockChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DtmLockChangedEventArgs"/> class.
        /// </summary>
        /// <param name="nodeDtm">The node of the DTM, or <c>null</c> when the proxy raises it.</param>
        /// <param name="dtmProxy">The proxy of the DTM.</param>
        /// <param name="locked">A value indicating whether the DTM is locked.</param>
        /// <param name="lockedByUser">The user who holds the lock.</param>
        public DtmLockChangedEventArgs(IFdtNetworkTopologyNodeDtm nodeDtm, IDtmProxy dtmProxy, bool locked, IUserInformation lockedByUser)
        {
            this.NodeDtm = nodeDtm;
            this.DtmProxy = dtmProxy;
            this.Locked = locked;
            this.LockedByUser = lockedByUser;
        }

        /// <summary>
        /// Gets the proxy of the DTM.
        /// </summary>
        public IDtmProxy DtmProxy { get; private set; }

        /// <summary>
        /// Gets the node of the DTM, or <c>null</c> when the proxy raised the event.
        /// </summary>
        public IFdtNetworkTopologyNodeDtm NodeDtm { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the DTM is locked.
        /// </summary>
        public bool Locked { get; private set; }

        /// <summary>
        /// Gets the user who holds the lock.
        /// </summary>
        public IUserInformation LockedByUser { get; private set; }
    }
}
