namespace LANLAVAN.BRAMENO.Fdt.EventArguments
{
    using System;

    /// <summary>
    /// Tells that the state of the DTM has changed.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmStateEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DtmStateEventArgs"/> class.
        /// </summary>
        /// <param name="nodeDtm">The node of the DTM, or <c>null</c> when the proxy raises it.</param>
        /// <param name="dtmProxy">The proxy of the DTM.</param>
        /// <param name="newDtmState">The new state.</param>
        public DtmStateEventArgs(IFdtNetworkTopologyNodeDtm nodeDtm, IDtmProxy dtmProxy, DtmState newDtmState)
        {
            this.NodeDtm = nodeDtm;
            this.DtmProxy = dtmProxy;
            this.NewDtmState = newDtmState;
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
        /// Gets the new state.
        /// </summary>
        public DtmState NewDtmState { get; private set; }
    }
}
