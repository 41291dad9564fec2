namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// An installed DTM, given by its ProgID (FDT 1.2) or root path (FDT 2), with the date it was registered.
    /// </summary>
    [Serializable]
    public class FdtDtm12XRegistrationInformationItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FdtDtm12XRegistrationInformationItem"/> class (for the XML serializer).
        /// </summary>
        public FdtDtm12XRegistrationInformationItem()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FdtDtm12XRegistrationInformationItem"/> class.
        /// </summary>
        /// <param name="progId">The ProgID or root path of the DTM.</param>
        public FdtDtm12XRegistrationInformationItem(string progId)
        {
            this.ProgId = progId;
        }

        /// <summary>
        /// Gets or sets the ProgID or root path of the DTM.
        /// </summary>
        [XmlAttribute]
        public string ProgId { get; set; }

        /// <summary>
        /// Gets or sets the registration date, or <c>null</c> when unknown.
        /// </summary>
        public DateTime? RegistrationDate { get; set; }
    }
}
