/*
 * Presents the Topology table of the typed project dataset as a topology table keyed by node id or
 * by row position. Lookups and Add hand out records built by the host's context factory. Each
 * record is cached on its row in FdtRecord, so repeated access to a row yields the same record
 * object until Remove clears it.
 */
namespace LANLAVAN.BRAMENO.Fdt.DefaultContext
{
    using System;
    using System.Data;
    using System.Globalization;
    using OEMFDTContainer.Runtime.Callbacks;

    [CLSCompliant(false)]
    public class TopologyTable2 : ITopologyTable2
    {
        #region Fields (2)

        private readonly IFdtContainerHost host;
        private readonly FdtProjectDataSet.TopologyDataTable topologyDataTable;

        #endregion Fields (2)

        #region Constructors (1)

        public TopologyTable2(IFdtContainerHost host, FdtProjectDataSet.TopologyDataTable topologyDataTable)
        {
            this.host = host;
            this.topologyDataTable = topologyDataTable;
        }

        #endregion Constructors (1)

        #region Properties (4)

        public IFdtContainerHost Host
        {
            get { return this.host; }
        }

        private long ProjectId
        {
            get
            {
                // A table not owned by an FdtProjectDataSet yields project id 0 instead of
                // throwing.
                var dataSet = this.topologyDataTable.DataSet as FdtProjectDataSet;
                if (dataSet == null)
                {
                    return 0;
                }

                // New topology rows are linked to the Id of the first Project row.
                var projectRow = dataSet.Project.Rows[0] as FdtProjectDataSet.ProjectRow;
                if (projectRow == null)
                {
                    return 0;
                }

                return projectRow.Id;
            }
        }

        public ITopologyRecord2 this[string nodeId]
        {
            get
            {
                // Single quotes are doubled to keep the node id a literal in the DataTable filter:
                // node id A'1 gives NodeId = 'A''1', and a null id is searched as the empty
                // string.
                var expression = string.Format(CultureInfo.InvariantCulture, "NodeId = '{0}'", (nodeId ?? string.Empty).Replace("'", "''"));

                // Select leaves out rows marked Deleted, and if several rows share a node id only
                // the first match is used.
                var results = this.topologyDataTable.Select(expression);

                if (results.Length > 0)
                {
                    var fdtTopologyRow = results[0] as FdtProjectDataSet.TopologyRow;
                    if (fdtTopologyRow == null)
                    {
                        return null;
                    }
                    // The record is created on first access and stored on the row, so later calls
                    // return the same instance.
                    return fdtTopologyRow.FdtRecord ?? (fdtTopologyRow.FdtRecord = this.Host.ContextFactory.CreateTopologyRecord(fdtTopologyRow));
                }

                return null;
            }
        }

        public ITopologyRecord2 this[int index]
        {
            get
            {
                // An index at or past Rows.Count gives null instead of an exception.
                if (index >= this.topologyDataTable.Rows.Count)
                {
                    return null;
                }

                var row = this.topologyDataTable.Rows[index] as FdtProjectDataSet.TopologyRow;
                if (row == null || row.RowState == DataRowState.Deleted)
                {
                    return null;
                }

                return row.FdtRecord ?? (row.FdtRecord = this.Host.ContextFactory.CreateTopologyRecord(row));
            }
        }

        #endregion Properties (4)

        #region Methods (3)

        // Public Methods (3) 

        public ITopologyRecord2 Add(string nodeId)
        {
            // NewTopologyRow creates a detached row; it joins the table only at AddTopologyRow,
            // after its project id and node id are set.
            FdtProjectDataSet.TopologyRow row = this.topologyDataTable.NewTopologyRow();

            row.ProjectId = this.ProjectId;
            row.NodeId = nodeId;

            this.topologyDataTable.AddTopologyRow(row);

            // Creates the record for the new row and caches it there for later lookups.
            return row.FdtRecord ?? (row.FdtRecord = this.Host.ContextFactory.CreateTopologyRecord(row));
        }

        public int Count()
        {
            return this.topologyDataTable.Rows.Count;
        }

        public void Remove(string nodeId)
        {
            var expression = string.Format(CultureInfo.InvariantCulture, "NodeId = '{0}'", (nodeId ?? string.Empty).Replace("'", "''"));

            var results = this.topologyDataTable.Select(expression);

            if (results.Length > 0)
            {
                var fdtTopologyRow = results[0] as FdtProjectDataSet.TopologyRow;
                if (fdtTopologyRow == null)
                {
                    return;
                }

                // The cached record is cleared first. A row added since the last AcceptChanges is
                // removed at once; otherwise it stays in Rows marked Deleted, still counted by
                // Count, while the index indexer returns null for it and Select skips it.
                fdtTopologyRow.FdtRecord = null;
                fdtTopologyRow.Delete();
            }
        }

        #endregion Methods (3)
    }
}
