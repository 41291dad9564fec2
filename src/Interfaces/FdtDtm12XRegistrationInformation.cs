namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The installed DTMs with their registration dates, as they are stored (XML serialized).
    /// </summary>
    [Serializable]
    public class FdtDtm12XRegistrationInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FdtDtm12XRegistrationInformation"/> class (for the XML serializer).
        /// </summary>
        public FdtDtm12XRegistrationInformation()
        {
            this.Items = new List<FdtDtm12XRegistrationInformationItem>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FdtDtm12XRegistrationInformation"/> class with a copy of items.
        /// </summary>
        /// <param name="items">The items.</param>
        public FdtDtm12XRegistrationInformation(IEnumerable<FdtDtm12XRegistrationInformationItem> items)
        {
            this.Items = new List<FdtDtm12XRegistrationInformationItem>(items);
        }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        public List<FdtDtm12XRegistrationInformationItem> Items { get; set; }
    }
}
