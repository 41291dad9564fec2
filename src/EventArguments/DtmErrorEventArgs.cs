namespace LANLAVAN.BRAMENO.Fdt.EventArguments
{
    using System;

    /// <summary>
    /// Tells that the DTM has reported an error.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DtmErrorEventArgs"/> class.
        /// </summary>
        /// <param name="nodeDtm">The node of the DTM, or <c>null</c> when the proxy raises it.</param>
        /// <param name="dtmProxy">The proxy of the DTM.</param>
        /// <param name="message">The message.</param>
        public DtmErrorEventArgs(IFdtNetworkTopologyNodeDtm nodeDtm, IDtmProxy dtmProxy, string message)
        {
            this.NodeDtm = nodeDtm;
            this.DtmProxy = dtmProxy;
            this.Message = message;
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
        /// Gets the message.
        /// </summary>
        public string Message { get; private set; }
    }
}
