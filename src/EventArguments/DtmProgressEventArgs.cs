namespace LANLAVAN.BRAMENO.Fdt.EventArguments
{
    using System;

    /// <summary>
    /// Tells that the DTM reports progress.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DtmProgressEventArgs"/> class.
        /// </summary>
        /// <param name="nodeDtm">The node of the DTM, or <c>null</c> when the proxy raises it.</param>
        /// <param name="dtmProxy">The proxy of the DTM.</param>
        /// <param name="progress">The progress in percent.</param>
        /// <param name="message">The progress text.</param>
        /// <param name="show">A value indicating whether the progress is to be shown.</param>
        public DtmProgressEventArgs(IFdtNetworkTopologyNodeDtm nodeDtm, IDtmProxy dtmProxy, int progress, string message, bool show)
        {
            this.NodeDtm = nodeDtm;
            this.DtmProxy = dtmProxy;
            this.Progress = progress;
            this.Message = message;
            this.Show = show;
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
        /// Gets the progress in percent.
        /// </summary>
        public int Progress { get; private set; }

        /// <summary>
        /// Gets the progress text.
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the progress is to be shown.
        /// </summary>
        public bool Show { get; private set; }
    }
}
