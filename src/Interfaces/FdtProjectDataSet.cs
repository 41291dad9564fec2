namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Data;
    using OEMFDTContainer.Runtime.Callbacks;
    /// <summary>
    /// The typed data set of one project: the project row, its DTMs with their instance data, its
    /// topology nodes and the history of the device identifications read from the DTMs' devices.
    /// Rows and the DTM and topology tables cache the runtime record that wraps them.
    /// </summary>
    [CLSCompliant(false)]
    public class FdtProjectDataSet : DataSet
    {
        private readonly ProjectDataTable tableProject;
        private readonly DtmDataTable tableDtm;
        private readonly TopologyDataTable tableTopology;
        private readonly DtmInstanceDataDataTable tableDtmInstanceData;
        private readonly DtmInstanceDataRecordDataTable tableDtmInstanceDataRecord;
        private readonly PhysicalDeviceIdentificationDataTable tablePhysicalDeviceIdentification;
        private readonly DeviceIdentificationItemDataTable tableDeviceIdentificationItem;

        private readonly DataRelation relationDtmInstanceData_Dtm;
        private readonly DataRelation relationDtmInstanceData_DtmInstanceDataRecord;
        private readonly DataRelation relationPhysicalDeviceIdentification_DeviceIdentificationItem;

        /// <summary>
        /// Initializes a new instance of the <see cref="FdtProjectDataSet"/> class with its seven
        /// tables and the relations between them.
        /// </summary>
        public FdtProjectDataSet()
        {
            this.DataSetName = "FdtProjectDataSet";
            this.tableProject = new ProjectDataTable();
            this.Tables.Add(this.tableProject);
            this.tableDtm = new DtmDataTable();
            this.Tables.Add(this.tableDtm);
            this.tableTopology = new TopologyDataTable();
            this.Tables.Add(this.tableTopology);
            this.tableDtmInstanceData = new DtmInstanceDataDataTable();
            this.Tables.Add(this.tableDtmInstanceData);
            this.tableDtmInstanceDataRecord = new DtmInstanceDataRecordDataTable();
            this.Tables.Add(this.tableDtmInstanceDataRecord);
            this.tablePhysicalDeviceIdentification = new PhysicalDeviceIdentificationDataTable();
            this.Tables.Add(this.tablePhysicalDeviceIdentification);
            this.tableDeviceIdentificationItem = new DeviceIdentificationItemDataTable();
            this.Tables.Add(this.tableDeviceIdentificationItem);
            this.relationDtmInstanceData_Dtm = new DataRelation("DtmInstanceData_Dtm", this.tableDtmInstanceData.IdColumn, this.tableDtm.DtmInstanceDataIdColumn);
            this.Relations.Add(this.relationDtmInstanceData_Dtm);
            this.relationDtmInstanceData_DtmInstanceDataRecord = new DataRelation("DtmInstanceData_DtmInstanceDataRecord", this.tableDtmInstanceData.IdColumn, this.tableDtmInstanceDataRecord.DtmInstanceDataIdColumn);
            this.Relations.Add(this.relationDtmInstanceData_DtmInstanceDataRecord);
            this.relationPhysicalDeviceIdentification_DeviceIdentificationItem = new DataRelation("PhysicalDeviceIdentification_DeviceIdentificationItem", this.tablePhysicalDeviceIdentification.IdColumn, this.tableDeviceIdentificationItem.PhysicalDeviceIdentificationIdColumn);
            this.Relations.Add(this.relationPhysicalDeviceIdentification_DeviceIdentificationItem);
        }

        /// <summary>
        /// Gets the Project table.
        /// </summary>
        public ProjectDataTable Project
        {
            get { return this.tableProject; }
        }

        /// <summary>
        /// Gets the Dtm table.
        /// </summary>
        public DtmDataTable Dtm
        {
            get { return this.tableDtm; }
        }

        /// <summary>
        /// Gets the Topology table.
        /// </summary>
        public TopologyDataTable Topology
        {
            get { return this.tableTopology; }
        }

        /// <summary>
        /// Gets the DtmInstanceData table.
        /// </summary>
        public DtmInstanceDataDataTable DtmInstanceData
        {
            get { return this.tableDtmInstanceData; }
        }

        /// <summary>
        /// Gets the DtmInstanceDataRecord table.
        /// </summary>
        public DtmInstanceDataRecordDataTable DtmInstanceDataRecord
        {
            get { return this.tableDtmInstanceDataRecord; }
        }

        /// <summary>
        /// Gets the PhysicalDeviceIdentification table.
        /// </summary>
        public PhysicalDeviceIdentificationDataTable PhysicalDeviceIdentification
        {
            get { return this.tablePhysicalDeviceIdentification; }
        }

        /// <summary>
        /// Gets the DeviceIdentificationItem table.
        /// </summary>
        public DeviceIdentificationItemDataTable DeviceIdentificationItem
        {
            get { return this.tableDeviceIdentificationItem; }
        }

        /// <summary>
        /// The Project table.
        /// </summary>
        public class ProjectDataTable : DataTable
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="ProjectDataTable"/> class with its columns.
            /// </summary>
            public ProjectDataTable()
            {
                this.TableName = "Project";
                this.IdColumn = new DataColumn("Id", typeof(long));
                this.IdColumn.AutoIncrement = true;
                this.IdColumn.AutoIncrementSeed = 1;
                this.IdColumn.AllowDBNull = false;
                this.IdColumn.Unique = true;
                this.Columns.Add(this.IdColumn);
                this.ProjectIdColumn = new DataColumn("ProjectId", typeof(string));
                this.Columns.Add(this.ProjectIdColumn);
                this.NameColumn = new DataColumn("Name", typeof(string));
                this.Columns.Add(this.NameColumn);
                this.CustomAttributesColumn = new DataColumn("CustomAttributes", typeof(string));
                this.Columns.Add(this.CustomAttributesColumn);
                this.EngineeringDataColumn = new DataColumn("EngineeringData", typeof(byte[]));
                this.Columns.Add(this.EngineeringDataColumn);
                this.PrimaryKey = new[] { this.IdColumn };
            }

            /// <summary>
            /// Gets the Id column.
            /// </summary>
            public DataColumn IdColumn { get; private set; }

            /// <summary>
            /// Gets the ProjectId column.
            /// </summary>
            public DataColumn ProjectIdColumn { get; private set; }

            /// <summary>
            /// Gets the Name column.
            /// </summary>
            public DataColumn NameColumn { get; private set; }

            /// <summary>
            /// Gets the CustomAttributes column.
            /// </summary>
            public DataColumn CustomAttributesColumn { get; private set; }

            /// <summary>
            /// Gets the EngineeringData column.
            /// </summary>
            public DataColumn EngineeringDataColumn { get; private set; }

            /// <summary>
            /// Gets the row at an index.
            /// </summary>
            /// <param name="index">The index of the row.</param>
            /// <returns>The row.</returns>
            public ProjectRow this[int index]
            {
                get { return (ProjectRow)this.Rows[index]; }
            }

            /// <summary>
            /// Adds a row made by <see cref="NewProjectRow"/>.
            /// </summary>
            /// <param name="row">The row to add.</param>
            public void AddProjectRow(ProjectRow row)
            {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Makes a new detached row of this table.
            /// </summary>
            /// <returns>The new row.</returns>
            public ProjectRow NewProjectRow()
            {
                return (ProjectRow)this.NewRow();
            }

            /// <summary>
            /// Makes an empty copy of this table, used by Clone and Copy.
            /// </summary>
            /// <returns>The new table.</returns>
            protected override DataTable CreateInstance()
            {
                return new ProjectDataTable();
            }

            /// <summary>
            /// Gets the row type, so that Select and the child row queries return typed arrays.
            /// </summary>
            /// <returns>The type of the rows.</returns>
            protected override Type GetRowType()
            {
                return typeof(ProjectRow);
            }

            /// <summary>
            /// Makes a typed row.
            /// </summary>
            /// <param name="builder">The row builder.</param>
            /// <returns>The new row.</returns>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ProjectRow(builder);
            }
        }

        /// <summary>
        /// The Dtm table.
        /// </summary>
        public class DtmDataTable : DataTable
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="DtmDataTable"/> class with its columns.
            /// </summary>
            public DtmDataTable()
            {
                this.TableName = "Dtm";
                this.IdColumn = new DataColumn("Id", typeof(long));
                this.IdColumn.AutoIncrement = true;
                this.IdColumn.AutoIncrementSeed = 1;
                this.IdColumn.AllowDBNull = false;
                this.IdColumn.Unique = true;
                this.Columns.Add(this.IdColumn);
                this.ProjectIdColumn = new DataColumn("ProjectId", typeof(long));
                this.Columns.Add(this.ProjectIdColumn);
                this.DtmIdColumn = new DataColumn("DtmId", typeof(string));
                this.Columns.Add(this.DtmIdColumn);
                this.DtmInstanceDataIdColumn = new DataColumn("DtmInstanceDataId", typeof(long));
                this.Columns.Add(this.DtmInstanceDataIdColumn);
                this.CustomAttributesColumn = new DataColumn("CustomAttributes", typeof(string));
                this.Columns.Add(this.CustomAttributesColumn);
                this.EngineeringDataColumn = new DataColumn("EngineeringData", typeof(byte[]));
                this.Columns.Add(this.EngineeringDataColumn);
                this.PrimaryKey = new[] { this.IdColumn };
            }

            /// <summary>
            /// Gets or sets the runtime record that wraps this table, cached here once created.
            /// </summary>
            public IDTMTable2 FdtRecord { get; set; }

            /// <summary>
            /// Gets the Id column.
            /// </summary>
            public DataColumn IdColumn { get; private set; }

            /// <summary>
            /// Gets the ProjectId column.
            /// </summary>
            public DataColumn ProjectIdColumn { get; private set; }

            /// <summary>
            /// Gets the DtmId column.
            /// </summary>
            public DataColumn DtmIdColumn { get; private set; }

            /// <summary>
            /// Gets the DtmInstanceDataId column.
            /// </summary>
            public DataColumn DtmInstanceDataIdColumn { get; private set; }

            /// <summary>
            /// Gets the CustomAttributes column.
            /// </summary>
            public DataColumn CustomAttributesColumn { get; private set; }

            /// <summary>
            /// Gets the EngineeringData column.
            /// </summary>
            public DataColumn EngineeringDataColumn { get; private set; }

            /// <summary>
            /// Gets the row at an index.
            /// </summary>
            /// <param name="index">The index of the row.</param>
            /// <returns>The row.</returns>
            public DtmRow this[int index]
            {
                get { return (DtmRow)this.Rows[index]; }
            }

            /// <summary>
            /// Adds a row made by <see cref="NewDtmRow"/>.
            /// </summary>
            /// <param name="row">The row to add.</param>
            public void AddDtmRow(DtmRow row)
            {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Makes a new detached row of this table.
            /// </summary>
            /// <returns>The new row.</returns>
            public DtmRow NewDtmRow()
            {
                return (DtmRow)this.NewRow();
            }

            /// <summary>
            /// Makes an empty copy of this table, used by Clone and Copy.
            /// </summary>
            /// <returns>The new table.</returns>
            protected override DataTable CreateInstance()
            {
                return new DtmDataTable();
            }

            /// <summary>
            /// Gets the row type, so that Select and the child row queries return typed arrays.
            /// </summary>
            /// <returns>The type of the rows.</returns>
            protected override Type GetRowType()
            {
                return typeof(DtmRow);
            }

            /// <summary>
            /// Makes a typed row.
            /// </summary>
            /// <param name="builder">The row builder.</param>
            /// <returns>The new row.</returns>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new DtmRow(builder);
            }
        }

        /// <summary>
        /// The Topology table.
        /// </summary>
        public class TopologyDataTable : DataTable
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="TopologyDataTable"/> class with its columns.
            /// </summary>
            public TopologyDataTable()
            {
                this.TableName = "Topology";
                this.IdColumn = new DataColumn("Id", typeof(long));
                this.IdColumn.AutoIncrement = true;
                this.IdColumn.AutoIncrementSeed = 1;
                this.IdColumn.AllowDBNull = false;
                this.IdColumn.Unique = true;
                this.Columns.Add(this.IdColumn);
                this.ProjectIdColumn = new DataColumn("ProjectId", typeof(long));
                this.Columns.Add(this.ProjectIdColumn);
                this.NodeIdColumn = new DataColumn("NodeId", typeof(string));
                this.Columns.Add(this.NodeIdColumn);
                this.CustomAttributesColumn = new DataColumn("CustomAttributes", typeof(string));
                this.Columns.Add(this.CustomAttributesColumn);
                this.EngineeringDataColumn = new DataColumn("EngineeringData", typeof(byte[]));
                this.Columns.Add(this.EngineeringDataColumn);
                this.PrimaryKey = new[] { this.IdColumn };
            }

            /// <summary>
            /// Gets or sets the runtime record that wraps this table, cached here once created.
            /// </summary>
            public ITopologyTable2 FdtRecord { get; set; }

            /// <summary>
            /// Gets the Id column.
            /// </summary>
            public DataColumn IdColumn { get; private set; }

            /// <summary>
            /// Gets the ProjectId column.
            /// </summary>
            public DataColumn ProjectIdColumn { get; private set; }

            /// <summary>
            /// Gets the NodeId column.
            /// </summary>
            public DataColumn NodeIdColumn { get; private set; }

            /// <summary>
            /// Gets the CustomAttributes column.
            /// </summary>
            public DataColumn CustomAttributesColumn { get; private set; }

            /// <summary>
            /// Gets the EngineeringData column.
            /// </summary>
            public DataColumn EngineeringDataColumn { get; private set; }

            /// <summary>
            /// Gets the row at an index.
            /// </summary>
            /// <param name="index">The index of the row.</param>
            /// <returns>The row.</returns>
            public TopologyRow this[int index]
            {
                get { return (TopologyRow)this.Rows[index]; }
            }

            /// <summary>
            /// Adds a row made by <see cref="NewTopologyRow"/>.
            /// </summary>
            /// <param name="row">The row to add.</param>
            public void AddTopologyRow(TopologyRow row)
            {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Makes a new detached row of this table.
            /// </summary>
            /// <returns>The new row.</returns>
            public TopologyRow NewTopologyRow()
            {
                return (TopologyRow)this.NewRow();
            }

            /// <summary>
            /// Makes an empty copy of this table, used by Clone and Copy.
            /// </summary>
            /// <returns>The new table.</returns>
            protected override DataTable CreateInstance()
            {
                return new TopologyDataTable();
            }

            /// <summary>
            /// Gets the row type, so that Select and the child row queries return typed arrays.
            /// </summary>
            /// <returns>The type of the rows.</returns>
            protected override Type GetRowType()
            {
                return typeof(TopologyRow);
            }

            /// <summary>
            /// Makes a typed row.
            /// </summary>
            /// <param name="builder">The row builder.</param>
            /// <returns>The new row.</returns>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new TopologyRow(builder);
            }
        }

        /// <summary>
        /// The DtmInstanceData table.
        /// </summary>
        public class DtmInstanceDataDataTable : DataTable
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="DtmInstanceDataDataTable"/> class with its columns.
            /// </summary>
            public DtmInstanceDataDataTable()
            {
                this.TableName = "DtmInstanceData";
                this.IdColumn = new DataColumn("Id", typeof(long));
                this.IdColumn.AutoIncrement = true;
                this.IdColumn.AutoIncrementSeed = 1;
                this.IdColumn.AllowDBNull = false;
                this.IdColumn.Unique = true;
                this.Columns.Add(this.IdColumn);
                this.FormatIdColumn = new DataColumn("FormatId", typeof(Guid));
                this.Columns.Add(this.FormatIdColumn);
                this.PrimaryKey = new[] { this.IdColumn };
            }

            /// <summary>
            /// Gets the Id column.
            /// </summary>
            public DataColumn IdColumn { get; private set; }

            /// <summary>
            /// Gets the FormatId column.
            /// </summary>
            public DataColumn FormatIdColumn { get; private set; }

            /// <summary>
            /// Gets the row at an index.
            /// </summary>
            /// <param name="index">The index of the row.</param>
            /// <returns>The row.</returns>
            public DtmInstanceDataRow this[int index]
            {
                get { return (DtmInstanceDataRow)this.Rows[index]; }
            }

            /// <summary>
            /// Adds a row with a format id.
            /// </summary>
            /// <param name="formatId">The format id of the instance data.</param>
            /// <returns>The added row, with its id assigned.</returns>
            public DtmInstanceDataRow AddDtmInstanceDataRow(Guid formatId)
            {
                DtmInstanceDataRow row = this.NewDtmInstanceDataRow();
                row.FormatId = formatId;
                this.Rows.Add(row);
                return row;
            }

            /// <summary>
            /// Makes a new detached row of this table.
            /// </summary>
            /// <returns>The new row.</returns>
            public DtmInstanceDataRow NewDtmInstanceDataRow()
            {
                return (DtmInstanceDataRow)this.NewRow();
            }

            /// <summary>
            /// Makes an empty copy of this table, used by Clone and Copy.
            /// </summary>
            /// <returns>The new table.</returns>
            protected override DataTable CreateInstance()
            {
                return new DtmInstanceDataDataTable();
            }

            /// <summary>
            /// Gets the row type, so that Select and the child row queries return typed arrays.
            /// </summary>
            /// <returns>The type of the rows.</returns>
            protected override Type GetRowType()
            {
                return typeof(DtmInstanceDataRow);
            }

            /// <summary>
            /// Makes a typed row.
            /// </summary>
            /// <param name="builder">The row builder.</param>
            /// <returns>The new row.</returns>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new DtmInstanceDataRow(builder);
            }
        }

        /// <summary>
        /// The DtmInstanceDataRecord table.
        /// </summary>
        public class DtmInstanceDataRecordDataTable : DataTable
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="DtmInstanceDataRecordDataTable"/> class with its columns.
            /// </summary>
            public DtmInstanceDataRecordDataTable()
            {
                this.TableName = "DtmInstanceDataRecord";
                this.IdColumn = new DataColumn("Id", typeof(long));
                this.IdColumn.AutoIncrement = true;
                this.IdColumn.AutoIncrementSeed = 1;
                this.IdColumn.AllowDBNull = false;
                this.IdColumn.Unique = true;
                this.Columns.Add(this.IdColumn);
                this.DtmInstanceDataIdColumn = new DataColumn("DtmInstanceDataId", typeof(long));
                this.Columns.Add(this.DtmInstanceDataIdColumn);
                this.KeyColumn = new DataColumn("Key", typeof(string));
                this.Columns.Add(this.KeyColumn);
                this.DescriptorColumn = new DataColumn("Descriptor", typeof(string));
                this.Columns.Add(this.DescriptorColumn);
                this.DataColumn = new DataColumn("Data", typeof(byte[]));
                this.Columns.Add(this.DataColumn);
                this.PrimaryKey = new[] { this.IdColumn };
            }

            /// <summary>
            /// Gets the Id column.
            /// </summary>
            public DataColumn IdColumn { get; private set; }

            /// <summary>
            /// Gets the DtmInstanceDataId column.
            /// </summary>
            public DataColumn DtmInstanceDataIdColumn { get; private set; }

            /// <summary>
            /// Gets the Key column.
            /// </summary>
            public DataColumn KeyColumn { get; private set; }

            /// <summary>
            /// Gets the Descriptor column.
            /// </summary>
            public DataColumn DescriptorColumn { get; private set; }

            /// <summary>
            /// Gets the Data column.
            /// </summary>
            public DataColumn DataColumn { get; private set; }

            /// <summary>
            /// Gets the row at an index.
            /// </summary>
            /// <param name="index">The index of the row.</param>
            /// <returns>The row.</returns>
            public DtmInstanceDataRecordRow this[int index]
            {
                get { return (DtmInstanceDataRecordRow)this.Rows[index]; }
            }

            /// <summary>
            /// Adds a row made by <see cref="NewDtmInstanceDataRecordRow"/>.
            /// </summary>
            /// <param name="row">The row to add.</param>
            public void AddDtmInstanceDataRecordRow(DtmInstanceDataRecordRow row)
            {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Makes a new detached row of this table.
            /// </summary>
            /// <returns>The new row.</returns>
            public DtmInstanceDataRecordRow NewDtmInstanceDataRecordRow()
            {
                return (DtmInstanceDataRecordRow)this.NewRow();
            }

            /// <summary>
            /// Makes an empty copy of this table, used by Clone and Copy.
            /// </summary>
            /// <returns>The new table.</returns>
            protected override DataTable CreateInstance()
            {
                return new DtmInstanceDataRecordDataTable();
            }

            /// <summary>
            /// Gets the row type, so that Select and the child row queries return typed arrays.
            /// </summary>
            /// <returns>The type of the rows.</returns>
            protected override Type GetRowType()
            {
                return typeof(DtmInstanceDataRecordRow);
            }

            /// <summary>
            /// Makes a typed row.
            /// </summary>
            /// <param name="builder">The row builder.</param>
            /// <returns>The new row.</returns>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new DtmInstanceDataRecordRow(builder);
            }
        }

        /// <summary>
        /// The PhysicalDeviceIdentification table.
        /// </summary>
        public class PhysicalDeviceIdentificationDataTable : DataTable
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="PhysicalDeviceIdentificationDataTable"/> class with its columns.
            /// </summary>
            public PhysicalDeviceIdentificationDataTable()
            {
                this.TableName = "PhysicalDeviceIdentification";
                this.IdColumn = new DataColumn("Id", typeof(long));
                this.IdColumn.AutoIncrement = true;
                this.IdColumn.AutoIncrementSeed = 1;
                this.IdColumn.AllowDBNull = false;
                this.IdColumn.Unique = true;
                this.Columns.Add(this.IdColumn);
                this.DateColumn = new DataColumn("Date", typeof(DateTime));
                this.Columns.Add(this.DateColumn);
                this.DtmIdColumn = new DataColumn("DtmId", typeof(long));
                this.Columns.Add(this.DtmIdColumn);
                this.PrimaryKey = new[] { this.IdColumn };
            }

            /// <summary>
            /// Gets the Id column.
            /// </summary>
            public DataColumn IdColumn { get; private set; }

            /// <summary>
            /// Gets the Date column.
            /// </summary>
            public DataColumn DateColumn { get; private set; }

            /// <summary>
            /// Gets the DtmId column.
            /// </summary>
            public DataColumn DtmIdColumn { get; private set; }

            /// <summary>
            /// Gets the row at an index.
            /// </summary>
            /// <param name="index">The index of the row.</param>
            /// <returns>The row.</returns>
            public PhysicalDeviceIdentificationRow this[int index]
            {
                get { return (PhysicalDeviceIdentificationRow)this.Rows[index]; }
            }

            /// <summary>
            /// Adds a row made by <see cref="NewPhysicalDeviceIdentificationRow"/>.
            /// </summary>
            /// <param name="row">The row to add.</param>
            public void AddPhysicalDeviceIdentificationRow(PhysicalDeviceIdentificationRow row)
            {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Finds a row by its id.
            /// </summary>
            /// <param name="id">The id.</param>
            /// <returns>The row, or <c>null</c>.</returns>
            public PhysicalDeviceIdentificationRow FindById(long id)
            {
                return (PhysicalDeviceIdentificationRow)this.Rows.Find(id);
            }

            /// <summary>
            /// Makes a new detached row of this table.
            /// </summary>
            /// <returns>The new row.</returns>
            public PhysicalDeviceIdentificationRow NewPhysicalDeviceIdentificationRow()
            {
                return (PhysicalDeviceIdentificationRow)this.NewRow();
            }

            /// <summary>
            /// Makes an empty copy of this table, used by Clone and Copy.
            /// </summary>
            /// <returns>The new table.</returns>
            protected override DataTable CreateInstance()
            {
                return new PhysicalDeviceIdentificationDataTable();
            }

            /// <summary>
            /// Gets the row type, so that Select and the child row queries return typed arrays.
            /// </summary>
            /// <returns>The type of the rows.</returns>
            protected override Type GetRowType()
            {
                return typeof(PhysicalDeviceIdentificationRow);
            }

            /// <summary>
            /// Makes a typed row.
            /// </summary>
            /// <param name="builder">The row builder.</param>
            /// <returns>The new row.</returns>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PhysicalDeviceIdentificationRow(builder);
            }
        }

        /// <summary>
        /// The DeviceIdentificationItem table.
        /// </summary>
        public class DeviceIdentificationItemDataTable : DataTable
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="DeviceIdentificationItemDataTable"/> class with its columns.
            /// </summary>
            public DeviceIdentificationItemDataTable()
            {
                this.TableName = "DeviceIdentificationItem";
                this.IdColumn = new DataColumn("Id", typeof(long));
                this.IdColumn.AutoIncrement = true;
                this.IdColumn.AutoIncrementSeed = 1;
                this.IdColumn.AllowDBNull = false;
                this.IdColumn.Unique = true;
                this.Columns.Add(this.IdColumn);
                this.PhysicalDeviceIdentificationIdColumn = new DataColumn("PhysicalDeviceIdentificationId", typeof(long));
                this.Columns.Add(this.PhysicalDeviceIdentificationIdColumn);
                this.IdentificationColumn = new DataColumn("Identification", typeof(string));
                this.Columns.Add(this.IdentificationColumn);
                this.NameColumn = new DataColumn("Name", typeof(string));
                this.Columns.Add(this.NameColumn);
                this.DisplayValueColumn = new DataColumn("DisplayValue", typeof(string));
                this.Columns.Add(this.DisplayValueColumn);
                this.ValueColumn = new DataColumn("Value", typeof(string));
                this.Columns.Add(this.ValueColumn);
                this.PrimaryKey = new[] { this.IdColumn };
            }

            /// <summary>
            /// Gets the Id column.
            /// </summary>
            public DataColumn IdColumn { get; private set; }

            /// <summary>
            /// Gets the PhysicalDeviceIdentificationId column.
            /// </summary>
            public DataColumn PhysicalDeviceIdentificationIdColumn { get; private set; }

            /// <summary>
            /// Gets the Identification column.
            /// </summary>
            public DataColumn IdentificationColumn { get; private set; }

            /// <summary>
            /// Gets the Name column.
            /// </summary>
            public DataColumn NameColumn { get; private set; }

            /// <summary>
            /// Gets the DisplayValue column.
            /// </summary>
            public DataColumn DisplayValueColumn { get; private set; }

            /// <summary>
            /// Gets the Value column.
            /// </summary>
            public DataColumn ValueColumn { get; private set; }

            /// <summary>
            /// Gets the row at an index.
            /// </summary>
            /// <param name="index">The index of the row.</param>
            /// <returns>The row.</returns>
            public DeviceIdentificationItemRow this[int index]
            {
                get { return (DeviceIdentificationItemRow)this.Rows[index]; }
            }

            /// <summary>
            /// Adds a row made by <see cref="NewDeviceIdentificationItemRow"/>.
            /// </summary>
            /// <param name="row">The row to add.</param>
            public void AddDeviceIdentificationItemRow(DeviceIdentificationItemRow row)
            {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Makes a new detached row of this table.
            /// </summary>
            /// <returns>The new row.</returns>
            public DeviceIdentificationItemRow NewDeviceIdentificationItemRow()
            {
                return (DeviceIdentificationItemRow)this.NewRow();
            }

            /// <summary>
            /// Makes an empty copy of this table, used by Clone and Copy.
            /// </summary>
            /// <returns>The new table.</returns>
            protected override DataTable CreateInstance()
            {
                return new DeviceIdentificationItemDataTable();
            }

            /// <summary>
            /// Gets the row type, so that Select and the child row queries return typed arrays.
            /// </summary>
            /// <returns>The type of the rows.</returns>
            protected override Type GetRowType()
            {
                return typeof(DeviceIdentificationItemRow);
            }

            /// <summary>
            /// Makes a typed row.
            /// </summary>
            /// <param name="builder">The row builder.</param>
            /// <returns>The new row.</returns>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new DeviceIdentificationItemRow(builder);
            }
        }

        /// <summary>
        /// A row of the Project table.
        /// </summary>
        public class ProjectRow : DataRow
        {
            private readonly ProjectDataTable tableProject;

            /// <summary>
            /// Initializes a new instance of the <see cref="ProjectRow"/> class.
            /// </summary>
            /// <param name="builder">The row builder.</param>
            internal ProjectRow(DataRowBuilder builder)
                : base(builder)
            {
                this.tableProject = (ProjectDataTable)this.Table;
            }

            /// <summary>
            /// Gets or sets the runtime record that wraps this row, cached here once created.
            /// </summary>
            public IProjectRecord2 FdtRecord { get; set; }

            /// <summary>
            /// Gets or sets Id.
            /// </summary>
            public long Id
            {
                get { return (long)this[this.tableProject.IdColumn]; }
                set { this[this.tableProject.IdColumn] = value; }
            }

            /// <summary>
            /// Gets or sets ProjectId; <c>null</c> while unset.
            /// </summary>
            public string ProjectId
            {
                get { return this.IsNull(this.tableProject.ProjectIdColumn) ? null : (string)this[this.tableProject.ProjectIdColumn]; }
                set { this[this.tableProject.ProjectIdColumn] = (object)value ?? DBNull.Value; }
            }

            /// <summary>
            /// Gets or sets Name; <c>null</c> while unset.
            /// </summary>
            public string Name
            {
                get { return this.IsNull(this.tableProject.NameColumn) ? null : (string)this[this.tableProject.NameColumn]; }
                set { this[this.tableProject.NameColumn] = (object)value ?? DBNull.Value; }
            }

            /// <summary>
            /// Gets or sets CustomAttributes; <c>null</c> while unset.
            /// </summary>
            public string CustomAttributes
            {
                get { return this.IsNull(this.tableProject.CustomAttributesColumn) ? null : (string)this[this.tableProject.CustomAttributesColumn]; }
                set { this[this.tableProject.CustomAttributesColumn] = (object)value ?? DBNull.Value; }
            }

            /// <summary>
            /// Gets or sets EngineeringData; <c>null</c> while unset.
            /// </summary>
            public byte[] EngineeringData
            {
                get { return this.IsNull(this.tableProject.EngineeringDataColumn) ? null : (byte[])this[this.tableProject.EngineeringDataColumn]; }
                set { this[this.tableProject.EngineeringDataColumn] = (object)value ?? DBNull.Value; }
            }
        }

        /// <summary>
        /// A row of the Dtm table.
        /// </summary>
        public class DtmRow : DataRow
        {
            private readonly DtmDataTable tableDtm;

            /// <summary>
            /// Initializes a new instance of the <see cref="DtmRow"/> class.
            /// </summary>
            /// <param name="builder">The row builder.</param>
            internal DtmRow(DataRowBuilder builder)
                : base(builder)
            {
                this.tableDtm = (DtmDataTable)this.Table;
            }

            /// <summary>
            /// Gets or sets the runtime record that wraps this row, cached here once created.
            /// </summary>
            public IDTMRecord2 FdtRecord { get; set; }

            /// <summary>
            /// Gets or sets Id.
            /// </summary>
            public long Id
            {
                get { return (long)this[this.tableDtm.IdColumn]; }
                set { this[this.tableDtm.IdColumn] = value; }
            }

            /// <summary>
            /// Gets or sets ProjectId.
            /// </summary>
            public long ProjectId
            {
                get { return (long)this[this.tableDtm.ProjectIdColumn]; }
                set { this[this.tableDtm.ProjectIdColumn] = value; }
            }

            /// <summary>
            /// Gets or sets DtmId; <c>null</c> while unset.
            /// </summary>
            public string DtmId
            {
                get { return this.IsNull(this.tableDtm.DtmIdColumn) ? null : (string)this[this.tableDtm.DtmIdColumn]; }
                set { this[this.tableDtm.DtmIdColumn] = (object)value ?? DBNull.Value; }
            }

            /// <summary>
            /// Gets or sets DtmInstanceDataId.
            /// </summary>
            public long DtmInstanceDataId
            {
                get { return (long)this[this.tableDtm.DtmInstanceDataIdColumn]; }
                set { this[this.tableDtm.DtmInstanceDataIdColumn] = value; }
            }

            /// <summary>
            /// Tells whether DtmInstanceDataId is unset.
            /// </summary>
            /// <returns><c>true</c> if DtmInstanceDataId is unset.</returns>
            public bool IsDtmInstanceDataIdNull()
            {
                return this.IsNull(this.tableDtm.DtmInstanceDataIdColumn);
            }

            /// <summary>
            /// Gets or sets CustomAttributes; <c>null</c> while unset.
            /// </summary>
            public string CustomAttributes
            {
                get { return this.IsNull(this.tableDtm.CustomAttributesColumn) ? null : (string)this[this.tableDtm.CustomAttributesColumn]; }
                set { this[this.tableDtm.CustomAttributesColumn] = (object)value ?? DBNull.Value; }
            }

            /// <summary>
            /// Gets or sets EngineeringData; <c>null</c> while unset.
            /// </summary>
            public byte[] EngineeringData
            {
                get { return this.IsNull(this.tableDtm.EngineeringDataColumn) ? null : (byte[])this[this.tableDtm.EngineeringDataColumn]; }
                set { this[this.tableDtm.EngineeringDataColumn] = (object)value ?? DBNull.Value; }
            }

            /// <summary>
            /// Gets the parent row in the DtmInstanceData table.
            /// </summary>
            public DtmInstanceDataRow DtmInstanceDataRow
            {
                get { return (DtmInstanceDataRow)this.GetParentRow(this.Table.DataSet.Relations["DtmInstanceData_Dtm"]); }
            }
        }

        /// <summary>
        /// A row of the Topology table.
        /// </summary>
        public class TopologyRow : DataRow
        {
            private readonly TopologyDataTable tableTopology;

            /// <summary>
            /// Initializes a new instance of the <see cref="TopologyRow"/> class.
            /// </summary>
            /// <param name="builder">The row builder.</param>
            internal TopologyRow(DataRowBuilder builder)
                : base(builder)
            {
                this.tableTopology = (TopologyDataTable)this.Table;
            }

            /// <summary>
            /// Gets or sets the runtime record that wraps this row, cached here once created.
            /// </summary>
            public ITopologyRecord2 FdtRecord { get; set; }

            /// <summary>
            /// Gets or sets Id.
            /// </summary>
            public long Id
            {
                get { return (long)this[this.tableTopology.IdColumn]; }
                set { this[this.tableTopology.IdColumn] = value; }
            }

            /// <summary>
            /// Gets or sets ProjectId.
            /// </summary>
            public long ProjectId
            {
                get { return (long)this[this.tableTopology.ProjectIdColumn]; }
                set { this[this.tableTopology.ProjectIdColumn] = value; }
            }

            /// <summary>
            /// Gets or sets NodeId; <c>null</c> while unset.
            /// </summary>
            public string NodeId
            {
                get { return this.IsNull(this.tableTopology.NodeIdColumn) ? null : (string)this[this.tableTopology.NodeIdColumn]; }
                set { this[this.tableTopology.NodeIdColumn] = (object)value ?? DBNull.Value; }
            }

            /// <summary>
            /// Gets or sets CustomAttributes; <c>null</c> while unset.
            /// </summary>
            public string CustomAttributes
            {
                get { return this.IsNull(this.tableTopology.CustomAttributesColumn) ? null : (string)this[this.tableTopology.CustomAttributesColumn]; }
                set { this[this.tableTopology.CustomAttributesColumn] = (object)value ?? DBNull.Value; }
            }

            /// <summary>
            /// Gets or sets EngineeringData; <c>null</c> while unset.
            /// </summary>
            public byte[] EngineeringData
            {
                get { return this.IsNull(this.tableTopology.EngineeringDataColumn) ? null : (byte[])this[this.tableTopology.EngineeringDataColumn]; }
                set { this[this.tableTopology.EngineeringDataColumn] = (object)value ?? DBNull.Value; }
            }
        }

        /// <summary>
        /// A row of the DtmInstanceData table.
        /// </summary>
        public class DtmInstanceDataRow : DataRow
        {
            private readonly DtmInstanceDataDataTable tableDtmInstanceData;

            /// <summary>
            /// Initializes a new instance of the <see cref="DtmInstanceDataRow"/> class.
            /// </summary>
            /// <param name="builder">The row builder.</param>
            internal DtmInstanceDataRow(DataRowBuilder builder)
                : base(builder)
            {
                this.tableDtmInstanceData = (DtmInstanceDataDataTable)this.Table;
            }

            /// <summary>
            /// Gets or sets the runtime record that wraps this row, cached here once created.
            /// </summary>
            public IDTMInstanceData FdtRecord { get; set; }

            /// <summary>
            /// Gets or sets Id.
            /// </summary>
            public long Id
            {
                get { return (long)this[this.tableDtmInstanceData.IdColumn]; }
                set { this[this.tableDtmInstanceData.IdColumn] = value; }
            }

            /// <summary>
            /// Gets or sets FormatId.
            /// </summary>
            public Guid FormatId
            {
                get { return (Guid)this[this.tableDtmInstanceData.FormatIdColumn]; }
                set { this[this.tableDtmInstanceData.FormatIdColumn] = value; }
            }

            /// <summary>
            /// Gets the child rows in the DtmInstanceDataRecord table.
            /// </summary>
            /// <returns>The child rows.</returns>
            public DtmInstanceDataRecordRow[] GetDtmInstanceDataRecordRows()
            {
                return (DtmInstanceDataRecordRow[])this.GetChildRows(this.Table.DataSet.Relations["DtmInstanceData_DtmInstanceDataRecord"]);
            }
        }

        /// <summary>
        /// A row of the DtmInstanceDataRecord table.
        /// </summary>
        public class DtmInstanceDataRecordRow : DataRow
        {
            private readonly DtmInstanceDataRecordDataTable tableDtmInstanceDataRecord;

            /// <summary>
            /// Initializes a new instance of the <see cref="DtmInstanceDataRecordRow"/> class.
            /// </summary>
            /// <param name="builder">The row builder.</param>
            internal DtmInstanceDataRecordRow(DataRowBuilder builder)
                : base(builder)
            {
                this.tableDtmInstanceDataRecord = (DtmInstanceDataRecordDataTable)this.Table;
            }

            /// <summary>
            /// Gets or sets the runtime record that wraps this row, cached here once created.
            /// </summary>
            public IDTMInstanceDataRecord FdtRecord { get; set; }

            /// <summary>
            /// Gets or sets Id.
            /// </summary>
            public long Id
            {
                get { return (long)this[this.tableDtmInstanceDataRecord.IdColumn]; }
                set { this[this.tableDtmInstanceDataRecord.IdColumn] = value; }
            }

            /// <summary>
            /// Gets or sets DtmInstanceDataId.
            /// </summary>
            public long DtmInstanceDataId
            {
                get { return (long)this[this.tableDtmInstanceDataRecord.DtmInstanceDataIdColumn]; }
                set { this[this.tableDtmInstanceDataRecord.DtmInstanceDataIdColumn] = value; }
            }

            /// <summary>
            /// Gets or sets Key; <c>null</c> while unset.
            /// </summary>
            public string Key
            {
                get { return this.IsNull(this.tableDtmInstanceDataRecord.KeyColumn) ? null : (string)this[this.tableDtmInstanceDataRecord.KeyColumn]; }
                set { this[this.tableDtmInstanceDataRecord.KeyColumn] = (object)value ?? DBNull.Value; }
            }

            /// <summary>
            /// Gets or sets Descriptor; <c>null</c> while unset.
            /// </summary>
            public string Descriptor
            {
                get { return this.IsNull(this.tableDtmInstanceDataRecord.DescriptorColumn) ? null : (string)this[this.tableDtmInstanceDataRecord.DescriptorColumn]; }
                set { this[this.tableDtmInstanceDataRecord.DescriptorColumn] = (object)value ?? DBNull.Value; }
            }

            /// <summary>
            /// Gets or sets Data; <c>null</c> while unset.
            /// </summary>
            public byte[] Data
            {
                get { return this.IsNull(this.tableDtmInstanceDataRecord.DataColumn) ? null : (byte[])this[this.tableDtmInstanceDataRecord.DataColumn]; }
                set { this[this.tableDtmInstanceDataRecord.DataColumn] = (object)value ?? DBNull.Value; }
            }
        }

        /// <summary>
        /// A row of the PhysicalDeviceIdentification table.
        /// </summary>
        public class PhysicalDeviceIdentificationRow : DataRow
        {
            private readonly PhysicalDeviceIdentificationDataTable tablePhysicalDeviceIdentification;

            /// <summary>
            /// Initializes a new instance of the <see cref="PhysicalDeviceIdentificationRow"/> class.
            /// </summary>
            /// <param name="builder">The row builder.</param>
            internal PhysicalDeviceIdentificationRow(DataRowBuilder builder)
                : base(builder)
            {
                this.tablePhysicalDeviceIdentification = (PhysicalDeviceIdentificationDataTable)this.Table;
            }

            /// <summary>
            /// Gets or sets Id.
            /// </summary>
            public long Id
            {
                get { return (long)this[this.tablePhysicalDeviceIdentification.IdColumn]; }
                set { this[this.tablePhysicalDeviceIdentification.IdColumn] = value; }
            }

            /// <summary>
            /// Gets or sets Date.
            /// </summary>
            public DateTime Date
            {
                get { return (DateTime)this[this.tablePhysicalDeviceIdentification.DateColumn]; }
                set { this[this.tablePhysicalDeviceIdentification.DateColumn] = value; }
            }

            /// <summary>
            /// Gets or sets DtmId.
            /// </summary>
            public long DtmId
            {
                get { return (long)this[this.tablePhysicalDeviceIdentification.DtmIdColumn]; }
                set { this[this.tablePhysicalDeviceIdentification.DtmIdColumn] = value; }
            }

            /// <summary>
            /// Gets the child rows in the DeviceIdentificationItem table.
            /// </summary>
            /// <returns>The child rows.</returns>
            public DeviceIdentificationItemRow[] GetDeviceIdentificationItemRows()
            {
                return (DeviceIdentificationItemRow[])this.GetChildRows(this.Table.DataSet.Relations["PhysicalDeviceIdentification_DeviceIdentificationItem"]);
            }
        }

        /// <summary>
        /// A row of the DeviceIdentificationItem table.
        /// </summary>
        public class DeviceIdentificationItemRow : DataRow
        {
            private readonly DeviceIdentificationItemDataTable tableDeviceIdentificationItem;

            /// <summary>
            /// Initializes a new instance of the <see cref="DeviceIdentificationItemRow"/> class.
            /// </summary>
            /// <param name="builder">The row builder.</param>
            internal DeviceIdentificationItemRow(DataRowBuilder builder)
                : base(builder)
            {
                this.tableDeviceIdentificationItem = (DeviceIdentificationItemDataTable)this.Table;
            }

            /// <summary>
            /// Gets or sets Id.
            /// </summary>
            public long Id
            {
                get { return (long)this[this.tableDeviceIdentificationItem.IdColumn]; }
                set { this[this.tableDeviceIdentificationItem.IdColumn] = value; }
            }

            /// <summary>
            /// Gets or sets PhysicalDeviceIdentificationId.
            /// </summary>
            public long PhysicalDeviceIdentificationId
            {
                get { return (long)this[this.tableDeviceIdentificationItem.PhysicalDeviceIdentificationIdColumn]; }
                set { this[this.tableDeviceIdentificationItem.PhysicalDeviceIdentificationIdColumn] = value; }
            }

            /// <summary>
            /// Gets or sets Identification; <c>null</c> while unset.
            /// </summary>
            public string Identification
            {
                get { return this.IsNull(this.tableDeviceIdentificationItem.IdentificationColumn) ? null : (string)this[this.tableDeviceIdentificationItem.IdentificationColumn]; }
                set { this[this.tableDeviceIdentificationItem.IdentificationColumn] = (object)value ?? DBNull.Value; }
            }

            /// <summary>
            /// Gets or sets Name; <c>null</c> while unset.
            /// </summary>
            public string Name
            {
                get { return this.IsNull(this.tableDeviceIdentificationItem.NameColumn) ? null : (string)this[this.tableDeviceIdentificationItem.NameColumn]; }
                set { this[this.tableDeviceIdentificationItem.NameColumn] = (object)value ?? DBNull.Value; }
            }

            /// <summary>
            /// Gets or sets DisplayValue; <c>null</c> while unset.
            /// </summary>
            public string DisplayValue
            {
                get { return this.IsNull(this.tableDeviceIdentificationItem.DisplayValueColumn) ? null : (string)this[this.tableDeviceIdentificationItem.DisplayValueColumn]; }
                set { this[this.tableDeviceIdentificationItem.DisplayValueColumn] = (object)value ?? DBNull.Value; }
            }

            /// <summary>
            /// Gets or sets Value; <c>null</c> while unset.
            /// </summary>
            public string Value
            {
                get { return this.IsNull(this.tableDeviceIdentificationItem.ValueColumn) ? null : (string)this[this.tableDeviceIdentificationItem.ValueColumn]; }
                set { this[this.tableDeviceIdentificationItem.ValueColumn] = (object)value ?? DBNull.Value; }
            }
        }
    }
}
