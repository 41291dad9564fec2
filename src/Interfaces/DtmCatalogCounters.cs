namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// What the last catalog update found: DTMs removed, newly installed, upgraded, failing and unsupported.
    /// </summary>
    public class DtmCatalogCounters
    {
        /// <summary>
        /// Gets or sets the number of DTMs failing to load.
        /// </summary>
        public int Error { get; set; }

        /// <summary>
        /// Gets or sets the number of newly installed DTMs.
        /// </summary>
        public int Installed { get; set; }

        /// <summary>
        /// Gets or sets the number of removed DTMs.
        /// </summary>
        public int Removed { get; set; }

        /// <summary>
        /// Gets or sets the number of unsupported DTMs.
        /// </summary>
        public int Unsupported { get; set; }

        /// <summary>
        /// Gets or sets the number of upgraded DTMs.
        /// </summary>
        public int Upgraded { get; set; }

        /// <summary>
        /// Sets all counters to zero.
        /// </summary>
        public void Reset()
        {
            this.Error = 0;
            this.Installed = 0;
            this.Removed = 0;
            this.Unsupported = 0;
            this.Upgraded = 0;
        }
    }
}
