namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// A protocol a DTM needs, as a DTM data set file names it.
    /// </summary>
    public class FcDtmFilterParameterProtocol
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FcDtmFilterParameterProtocol"/> class.
        /// </summary>
        /// <param name="protocolId">The protocol id.</param>
        /// <param name="protocolName">The protocol name.</param>
        public FcDtmFilterParameterProtocol(string protocolId, string protocolName)
        {
            this.ProtocolId = protocolId;
            this.ProtocolName = protocolName;
        }

        /// <summary>
        /// Gets the protocol id.
        /// </summary>
        public string ProtocolId { get; private set; }

        /// <summary>
        /// Gets the protocol name.
        /// </summary>
        public string ProtocolName { get; private set; }
    }
}
