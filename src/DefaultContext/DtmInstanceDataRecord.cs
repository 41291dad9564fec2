namespace LANLAVAN.BRAMENO.Fdt.DefaultContext
{
    using System;
    using OEMFDTContainer.Runtime.Callbacks;

    /// <summary>
    /// Represents an record of the Dtm instance data.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmInstanceDataRecord : DbRecord2, IDTMInstanceDataRecord
    {
        private readonly FdtProjectDataSet.DtmInstanceDataRecordRow fdtDtmInstanceDataRecordRow;

        /// <summary>
        /// Initializes a new instance of the <see cref="DtmInstanceDataRecord"/> class.
        /// </summary>
        /// <param name="host">The parent host of this object.</param>
        /// <param name="dtmInstanceDataRecordRow">The dataset row.</param>
        public DtmInstanceDataRecord(IFdtContainerHost host, FdtProjectDataSet.DtmInstanceDataRecordRow dtmInstanceDataRecordRow)
            : base(host)
        {
            // The row is not null-checked. Every member reads it.
            this.fdtDtmInstanceDataRecordRow = dtmInstanceDataRecordRow;
        }

        /// <summary>
        /// Gets or sets the description, according the data. (Nullable)
        /// </summary>
        /// <value>
        /// The descriptor.
        /// </value>
        public string Descriptor
        {
            get
            {
                return this.fdtDtmInstanceDataRecordRow.Descriptor;
            }

            set
            {
                this.fdtDtmInstanceDataRecordRow.Descriptor = value;
            }
        }

        /// <summary>
        /// Gets the unique identifying key of the record with a single instance data collection.
        /// </summary>
        /// <value>
        /// The key.
        /// </value>
        public string Key
        {
            get 
            {
                // Read-only here. The key is set when AddRecord creates the row.
                return this.fdtDtmInstanceDataRecordRow.Key;
            }
        }

        /// <summary>
        /// Reads the data.
        /// </summary>
        /// <returns>
        /// The read data.
        /// </returns>
        public byte[] ReadData()
        {
            // Reads straight from the row, with no lock check.
            return this.fdtDtmInstanceDataRecordRow.Data;
        }

        /// <summary>
        /// Writes the data.
        /// </summary>
        /// <param name="data">The data.</param>
        public void WriteData(byte[] data)
        {
            // Writes straight into the row and raises no change event. Callers use
            // TriggerDataChangedEvent for that.
            this.fdtDtmInstanceDataRecordRow.Data = data;
        }
    }
}
