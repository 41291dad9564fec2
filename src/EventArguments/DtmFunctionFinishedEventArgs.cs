namespace LANLAVAN.BRAMENO.Fdt.EventArguments
{
    using System;
    using global::Fdt.Dtm.Functions;

    /// <summary>
    /// Tells that a function of the DTM has finished.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmFunctionFinishedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DtmFunctionFinishedEventArgs"/> class.
        /// </summary>
        /// <param name="nodeDtm">The node of the DTM, or <c>null</c> when the proxy raises it.</param>
        /// <param name="dtmProxy">The proxy of the DTM.</param>
        /// <param name="functionId">The id of the function.</param>
        /// <param name="success">A value indicating whether the function succeeded.</param>
        /// <param name="functionResult">The result of the function.</param>
        public DtmFunctionFinishedEventArgs(IFdtNetworkTopologyNodeDtm nodeDtm, IDtmProxy dtmProxy, string functionId, bool success, FunctionResult functionResult)
        {
            this.NodeDtm = nodeDtm;
            this.DtmProxy = dtmProxy;
            this.FunctionId = functionId;
            this.Success = success;
            this.FunctionResult = functionResult;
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
        /// Gets the id of the function.
        /// </summary>
        public string FunctionId { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the function succeeded.
        /// </summary>
        public bool Success { get; private set; }

        /// <summary>
        /// Gets the result of the function.
        /// </summary>
        public FunctionResult FunctionResult { get; private set; }
    }
}
