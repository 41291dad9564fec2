namespace LANLAVAN.BRAMENO.Fdt.EventArguments
{
    using System;

    /// <summary>
    /// Tells that the DTM asks for printing.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmPrintEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DtmPrintEventArgs"/> class.
        /// </summary>
        /// <param name="nodeDtm">The node of the DTM, or <c>null</c> when the proxy raises it.</param>
        /// <param name="dtmProxy">The proxy of the DTM.</param>
        /// <param name="functionId">The id of the function to print.</param>
        public DtmPrintEventArgs(IFdtNetworkTopologyNodeDtm nodeDtm, IDtmProxy dtmProxy, string functionId)
        {
            this.NodeDtm = nodeDtm;
            this.DtmProxy = dtmProxy;
            this.FunctionId = functionId;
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
        /// Gets the id of the function to print.
        /// </summary>
        public string FunctionId { get; private set; }
    }
}
