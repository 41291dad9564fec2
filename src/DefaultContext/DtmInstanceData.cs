namespace LANLAVAN.BRAMENO.Fdt.DefaultContext
{
    using System;
    using System.Data;
    using System.Globalization;
    using OEMFDTContainer.Runtime.Callbacks;

    /// <summary>
    /// Represents DTM instance data.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmInstanceData : DbRecord2, IDTMInstanceData
    {
        /// <summary>
        /// Stays null when the row is null or its table is outside an FdtProjectDataSet. Key
        /// lookup, AddRecord and RemoveRecord then fail on it.
        /// </summary>
        private readonly FdtProjectDataSet.DtmInstanceDataRecordDataTable fdtDtmInstanceDataRecordTable;
        private readonly FdtProjectDataSet.DtmInstanceDataRow fdtDtmInstanceDataRow;

        /// <summary>
        /// Initializes a new instance of the <see cref="DtmInstanceData"/> class.
        /// </summary>
        /// <param name="host">The parent host of this object.</param>
        /// <param name="dtmInstanceDataRow">The corresponding Dtm instance data row.</param>
        public DtmInstanceData(IFdtContainerHost host, FdtProjectDataSet.DtmInstanceDataRow dtmInstanceDataRow)
            : base(host)
        {
            this.fdtDtmInstanceDataRow = dtmInstanceDataRow;

            if (dtmInstanceDataRow != null)
            {
                var dataSet = dtmInstanceDataRow.Table.DataSet as FdtProjectDataSet;
                if (dataSet != null)
                {
                    this.fdtDtmInstanceDataRecordTable = dataSet.DtmInstanceDataRecord;
                }
            }
        }

        /// <summary>
        /// Gets or sets the data format identification guid.
        /// </summary>
        /// <value>
        /// The format id.
        /// </value>
        public Guid FormatId
        {
            get 
            {
                return this.fdtDtmInstanceDataRow.FormatId;
            }

            set
            {
                this.fdtDtmInstanceDataRow.FormatId = value;
            }
        }

        /// <summary>
        /// Gets collection of DTMInstanceDataRecords according to the specified key.
        /// </summary>
        /// <param name="key">Unique key that identifies the record within the corresponding instance data collection.</param>
        /// <returns>
        /// The record instance.
        /// </returns>
        public IDTMInstanceDataRecord this[string key]
        {
            get
            {
                // Keys are unique only within this instance data, so the filter also matches the
                // owning id. Example: key O'Neil becomes Key = 'O''Neil'. A null key formats as ''
                // and matches an empty key.
                string filter = string.Format(
                                CultureInfo.InvariantCulture,
                                "Key = '{0}' AND DtmInstanceDataId = {1}",
                                EscapeFilterValue(key),
                                this.fdtDtmInstanceDataRow.Id);

                var recordRows = this.fdtDtmInstanceDataRecordTable.Select(filter);
                // If the same key appears twice, only the first matching row is used.
                if (recordRows.Length > 0)
                {
                    var recordRow = recordRows[0] as FdtProjectDataSet.DtmInstanceDataRecordRow;

                    if (recordRow == null)
                    {
                        return null;
                    }
                    
                    // The wrapper is cached on the row. Repeated lookups return the same object,
                    // so its lock state and event subscribers carry over.
                    return recordRow.FdtRecord ?? (recordRow.FdtRecord = this.Host.ContextFactory.CreateDtmInstanceDataRecord(recordRow));
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the <see cref="IDTMInstanceDataRecord"/> with the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The wanted instance data record</returns>
        public IDTMInstanceDataRecord this[int index]
        {
            get
            {
                var records = this.fdtDtmInstanceDataRow.GetDtmInstanceDataRecordRows();
                // Only an index past the end gives null. A negative index reaches the array access
                // and throws.
                if (index >= records.Length)
                {
                    return null;
                }
                var recordRow = records[index];
                if (recordRow == null)
                {
                    return null;
                }

                return recordRow.FdtRecord ?? (recordRow.FdtRecord = this.Host.ContextFactory.CreateDtmInstanceDataRecord(recordRow));
            }
        }

        /// <summary>
        /// Adds the record.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>
        /// The corresponding <see cref="IDTMInstanceData"/> instance.
        /// </returns>
        public IDTMInstanceDataRecord AddRecord(string key)
        {
            // Existing keys are not checked, so a duplicate key can be added. Key lookup then
            // returns the first match.
            FdtProjectDataSet.DtmInstanceDataRecordRow newRow = this.fdtDtmInstanceDataRecordTable.NewDtmInstanceDataRecordRow();
            newRow.DtmInstanceDataId = this.fdtDtmInstanceDataRow.Id;
            newRow.Key = key;
            this.fdtDtmInstanceDataRecordTable.AddDtmInstanceDataRecordRow(newRow);
            // Caching the new wrapper on the row means later lookups return this same object.
            return newRow.FdtRecord ?? (newRow.FdtRecord = this.Host.ContextFactory.CreateDtmInstanceDataRecord(newRow));
        }

        /// <summary>
        /// Counts this instance.
        /// </summary>
        /// <returns>
        /// The Count of the instance.
        /// </returns>
        public int Count()
        {
            return this.fdtDtmInstanceDataRow.GetDtmInstanceDataRecordRows().Length;
        }

        /// <summary>
        /// Removes the record.
        /// </summary>
        /// <param name="key">The key.</param>
        public void RemoveRecord(string key)
        {
            string filter = string.Format(
                            CultureInfo.InvariantCulture,
                            "Key = '{0}' AND DtmInstanceDataId = {1}",
                            EscapeFilterValue(key),
                            this.fdtDtmInstanceDataRow.Id);
            var recordRows = this.fdtDtmInstanceDataRecordTable.Select(filter);
            if (recordRows.Length > 0)
            {
                var recordRow = recordRows[0] as FdtProjectDataSet.DtmInstanceDataRecordRow;
                if (recordRow == null)
                {
                    return;
                }

                // The cached wrapper is dropped before the row is deleted. Rows marked deleted are
                // left out of a default Select.
                recordRow.FdtRecord = null;
                recordRow.Delete();
            }
        }

        /// <summary>
        /// Escapes a value for use inside a quoted DataTable filter literal.
        /// </summary>
        /// <param name="value">The raw value.</param>
        /// <returns>The escaped value.</returns>
        private static string EscapeFilterValue(string value)
        {
            // Doubling single quotes is how a quote is written inside a DataTable filter string
            // literal. Null passes through and is formatted as empty text.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
