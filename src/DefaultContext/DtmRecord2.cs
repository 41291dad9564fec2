namespace LANLAVAN.BRAMENO.Fdt.DefaultContext
{
    using System;
    using OEMFDTContainer.Runtime.Callbacks;

    /// <summary>
    /// Represents a Dtm db record.
    /// </summary>
    [CLSCompliant(false)]
    public class DtmRecord2 : DbRecord2, IDTMRecord2
    {
        private readonly FdtProjectDataSet.DtmRow fdtDtmDataRow;
        private readonly FdtProjectDataSet.DtmInstanceDataDataTable fdtDtmInstanceDataTable;

        /// <summary>
        /// Initializes a new instance of the <see cref="DtmRecord2"/> class.
        /// </summary>
        /// <param name="host">The parent host of this object.</param>
        /// <param name="dtmDataRow">Corrsponding data row for this.</param>
        public DtmRecord2(IFdtContainerHost host, FdtProjectDataSet.DtmRow dtmDataRow)
            : base(host)
        {
            this.fdtDtmDataRow = dtmDataRow;
            if (this.fdtDtmDataRow != null)
            {
                // A DTM row without instance data gets an empty instance data row at construction,
                // so InstanceData is non-null afterwards.
                if (this.fdtDtmDataRow.IsDtmInstanceDataIdNull())
                {
                    // If the row's table is outside an FdtProjectDataSet, nothing is created and
                    // InstanceData returns null.
                    var dataSet = dtmDataRow.Table.DataSet as FdtProjectDataSet;
                    if (dataSet != null)
                    {
                        this.fdtDtmInstanceDataTable = dataSet.DtmInstanceData;
                        // Guid.Empty is the format id until a caller sets FormatId.
                        FdtProjectDataSet.DtmInstanceDataRow newRow = this.fdtDtmInstanceDataTable.AddDtmInstanceDataRow(Guid.Empty);
                        // Linking the id makes DtmInstanceDataRow resolve to the new row.
                        this.fdtDtmDataRow.DtmInstanceDataId = newRow.Id;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the unique identification guid of the DTM. (Identification string)
        /// </summary>
        /// <value>
        /// The dtm id.
        /// </value>
        public string DTMID
        {
            get
            {
                return this.fdtDtmDataRow.DtmId;
            }
        }

        /// <summary>
        /// Gets collection of instance data for all DTM instances that are defined with the respective DTM host.
        /// </summary>
        /// <value>
        /// The instance data.
        /// </value>
        public IDTMInstanceData InstanceData
        {
            get
            {
                if (!this.fdtDtmDataRow.IsDtmInstanceDataIdNull())
                {
                    FdtProjectDataSet.DtmInstanceDataRow instanceDataRow = this.fdtDtmDataRow.DtmInstanceDataRow;
                    // The wrapper is cached on the instance data row, so every access returns the
                    // same object with its lock state.
                    return instanceDataRow.FdtRecord ?? (instanceDataRow.FdtRecord = this.Host.ContextFactory.CreateDtmInstanceData(instanceDataRow));
                }

                return null;
            }
        }

        /// <summary>
        /// Requests read access on the corresponding custom attribute area.
        /// </summary>
        /// <returns>
        /// An XML string that contains the custom attributes.
        /// </returns>
        /// <remarks>
        /// The XML data section contains Attribute items with name/value pair attributes.
        /// The name part is redundant and corresponds to the attribute name of the item.
        /// </remarks>
        public string LoadCustomAttributes()
        {
            // Both load methods read straight from the row, with no lock check.
            return this.fdtDtmDataRow.CustomAttributes;
        }

        /// <summary>
        /// Requests read access on the corresponding DTM commissioning data.
        /// </summary>
        /// <returns>
        /// A Byte array that contains the commissioning data.
        /// </returns>
        public byte[] LoadEngineeringData()
        {
            return this.fdtDtmDataRow.EngineeringData;
        }

        /// <summary>
        /// Requires write access on the corresponding custom attribute area.
        /// </summary>
        /// <param name="customAttributesData">
        /// An XML string that contains the custom attributes.
        /// </param>
        /// <remarks>
        /// The XML data section contains Attribute items with name/value pair attributes.
        /// The name part is redundant and corresponds to the attribute name of the item.
        /// </remarks>
        public void SaveCustomAttributes(string customAttributesData)
        {
            // Both save methods write straight into the row and raise no change event.
            this.fdtDtmDataRow.CustomAttributes = customAttributesData;
        }

        /// <summary>
        /// Requires write access on the corresponding DTM configuration.
        /// </summary>
        /// <param name="engineeringData">
        /// A Byte array that contains the configuration data.
        /// </param>
        public void SaveEngineeringData(byte[] engineeringData)
        {
            this.fdtDtmDataRow.EngineeringData = engineeringData;
        }
    }
}
