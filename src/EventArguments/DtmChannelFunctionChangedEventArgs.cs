namespace LANLAVAN.BRAMENO.Fdt.EventArguments
{
    using System;

    /// <summary>
    /// Tells that the functions of a channel of the DTM have changed.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmChannelFunctionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DtmChannelFunctionChangedEventArgs"/> class.
        /// </summary>
        /// <param name="nodeDtm">The node of the DTM, or <c>null</c> when the proxy raises it.</param>
        /// <param name="dtmProxy">The proxy of the DTM.</param>
        /// <param name="channelPath">The path of the channel.</param>
        public DtmChannelFunctionChangedEventArgs(IFdtNetworkTopologyNodeDtm nodeDtm, IDtmProxy dtmProxy, string channelPath)
        {
            this.NodeDtm = nodeDtm;
            this.DtmProxy = dtmProxy;
            this.ChannelPath = channelPath;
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
        /// Gets the path of the channel.
        /// </summary>
        public string ChannelPath { get; private set; }
    }
}
