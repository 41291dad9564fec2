namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Globalization;
    using System.Xml.Serialization;

    /// <summary>
    /// How long the catalog update took to load one DTM device type, with the flags the last
    /// update set for it. Stored in the update time span table file.
    /// </summary>
    [Serializable]
    public class UpdateTimeSpanTableItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateTimeSpanTableItem"/> class (for the XML serializer).
        /// </summary>
        public UpdateTimeSpanTableItem()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateTimeSpanTableItem"/> class.
        /// </summary>
        /// <param name="dtmDeviceType">The ProgID (FDT 1.2) or root path (FDT 2) of the DTM.</param>
        /// <param name="fdtVersion">The major FDT version as text.</param>
        /// <param name="updateTimeSpan">The time the load took.</param>
        public UpdateTimeSpanTableItem(string dtmDeviceType, string fdtVersion, TimeSpan updateTimeSpan)
        {
            this.DtmDeviceType = dtmDeviceType;
            this.FdtVersion = fdtVersion;
            this.UpdateTimeSpanAsTimeSpan = updateTimeSpan;
        }

        /// <summary>
        /// Gets or sets the ProgID (FDT 1.2) or root path (FDT 2) of the DTM.
        /// </summary>
        [XmlAttribute]
        public string DtmDeviceType { get; set; }

        /// <summary>
        /// Gets or sets the major FDT version as text.
        /// </summary>
        [XmlAttribute]
        public string FdtVersion { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the DTM failed to load.
        /// </summary>
        [XmlAttribute]
        public bool HasError { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the DTM is new.
        /// </summary>
        [XmlAttribute]
        public bool IsNew { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the DTM was removed.
        /// </summary>
        [XmlAttribute]
        public bool IsRemoved { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the DTM was upgraded.
        /// </summary>
        [XmlAttribute]
        public bool IsUpdated { get; set; }

        /// <summary>
        /// Gets or sets the time the load took as invariant text (the stored form).
        /// </summary>
        [XmlAttribute]
        public string UpdateTimeSpan
        {
            get { return this.UpdateTimeSpanAsTimeSpan.ToString(null, CultureInfo.InvariantCulture); }
            set { this.UpdateTimeSpanAsTimeSpan = TimeSpan.Parse(value, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Gets or sets the time the load took.
        /// </summary>
        [XmlIgnore]
        public TimeSpan UpdateTimeSpanAsTimeSpan { get; set; }
    }
}
