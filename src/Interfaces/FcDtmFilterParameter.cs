namespace LANLAVAN.BRAMENO.Fdt
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// The vendor, device type and protocols of a DTM, as a DTM data set file names them; <c>*</c>
    /// as vendor or device type matches any.
    /// </summary>
    public class FcDtmFilterParameter
    {
        private readonly Collection<FcDtmFilterParameterProtocol> requiredProtocols = new Collection<FcDtmFilterParameterProtocol>();

        /// <summary>
        /// Gets or sets the name of the device type.
        /// </summary>
        public string DeviceTypeName { get; set; }

        /// <summary>
        /// Gets the protocols the DTM needs.
        /// </summary>
        public ReadOnlyCollection<FcDtmFilterParameterProtocol> RequiredProtocols
        {
            get { return new ReadOnlyCollection<FcDtmFilterParameterProtocol>(this.requiredProtocols); }
        }

        /// <summary>
        /// Gets or sets the name of the vendor.
        /// </summary>
        public string VendorName { get; set; }

        /// <summary>
        /// Adds a protocol the DTM needs.
        /// </summary>
        /// <param name="protocolId">The protocol id.</param>
        /// <param name="protocolName">The protocol name.</param>
        public void AddRequiredProtocol(string protocolId, string protocolName)
        {
            this.requiredProtocols.Add(new FcDtmFilterParameterProtocol(protocolId, protocolName));
        }
    }
}
