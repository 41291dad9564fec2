namespace LANLAVAN.BRAMENO.Fdt.EventArguments
{
    using System;

    /// <summary>
    /// Tells that the DTM has written an audit trail entry.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmAuditTrailEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DtmAuditTrailEventArgs"/> class.
        /// </summary>
        /// <param name="nodeDtm">The node of the DTM, or <c>null</c> when the proxy raises it.</param>
        /// <param name="dtmProxy">The proxy of the DTM.</param>
        /// <param name="xmlLogEntry">The audit trail entry as XML.</param>
        public DtmAuditTrailEventArgs(IFdtNetworkTopologyNodeDtm nodeDtm, IDtmProxy dtmProxy, string xmlLogEntry)
        {
            this.NodeDtm = nodeDtm;
            this.DtmProxy = dtmProxy;
            this.XmlLogEntry = xmlLogEntry;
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
        /// Gets the audit trail entry as XML.
        /// </summary>
        public string XmlLogEntry { get; private set; }
    }
}
