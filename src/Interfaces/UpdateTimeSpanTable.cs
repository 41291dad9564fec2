namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The update time span table as it is stored (XML serialized).
    /// </summary>
    [Serializable]
    public class UpdateTimeSpanTable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateTimeSpanTable"/> class.
        /// </summary>
        public UpdateTimeSpanTable()
        {
            this.Items = new List<UpdateTimeSpanTableItem>();
        }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        public List<UpdateTimeSpanTableItem> Items { get; set; }
    }
}
