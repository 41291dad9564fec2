namespace LANLAVAN.BRAMENO.Fdt.EventArguments
{
    using System;

    /// <summary>
    /// Tells that an upload of the DTM has finished.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmUploadFinishedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DtmUploadFinishedEventArgs"/> class.
        /// </summary>
        /// <param name="nodeDtm">The node of the DTM, or <c>null</c> when the proxy raises it.</param>
        /// <param name="dtmProxy">The proxy of the DTM.</param>
        /// <param name="success">A value indicating whether the upload succeeded.</param>
        public DtmUploadFinishedEventArgs(IFdtNetworkTopologyNodeDtm nodeDtm, IDtmProxy dtmProxy, bool success)
        {
            this.NodeDtm = nodeDtm;
            this.DtmProxy = dtmProxy;
            this.Success = success;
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
        /// Gets a value indicating whether the upload succeeded.
        /// </summary>
        public bool Success { get; private set; }
    }
}
