namespace LANLAVAN.BRAMENO.Fdt.EventArguments
{
    using System;

    /// <summary>
    /// Tells that the DTM asks for navigation.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmNavigationEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DtmNavigationEventArgs"/> class.
        /// </summary>
        /// <param name="nodeDtm">The node of the DTM, or <c>null</c> when the proxy raises it.</param>
        /// <param name="dtmProxy">The proxy of the DTM.</param>
        public DtmNavigationEventArgs(IFdtNetworkTopologyNodeDtm nodeDtm, IDtmProxy dtmProxy)
        {
            this.NodeDtm = nodeDtm;
            this.DtmProxy = dtmProxy;
        }

        /// <summary>
        /// Gets the proxy of the DTM.
        /// </summary>
        public IDtmProxy DtmProxy { get; private set; }

        /// <summary>
        /// Gets the node of the DTM, or <c>null</c> when the proxy raised the event.
        /// </summary>
        public IFdtNetworkTopologyNodeDtm NodeDtm { get; private set; }
    }
}
