/*
 * Wraps one project row of the typed project dataset as a project record. Identity and stored data
 * are read from and written to the row's columns. The DTM and topology tables are fetched once
 * from the host's project manager at construction.
 */
namespace LANLAVAN.BRAMENO.Fdt.DefaultContext
{
    using System;
    using OEMFDTContainer.Runtime.Callbacks;

    [CLSCompliant(false)]
    public class ProjectRecord2 : DbRecord2, IProjectRecord2
    {
        #region Fields (2)

        private readonly FdtProjectDataSet.ProjectRow fdtProjectDataRow;
        private bool disposed;

        #endregion Fields (2)

        #region Constructors (1)

        public ProjectRecord2(IFdtContainerHost host, FdtProjectDataSet.ProjectRow projectRow)
            : base(host)
        {
            this.BulkDataRootPath = null;

            // The row must be stored before the table lookups, because ProjectName reads it and
            // would throw NullReferenceException on a null field.
            this.fdtProjectDataRow = projectRow;

            // Both tables are looked up by project name, not by ProjectID, and kept for the
            // record's lifetime.
            this.DTMTable = this.Host.FdtProjectManager.GetDtmTable(this.ProjectName);
            this.TopologyTable = this.Host.FdtProjectManager.GetTopologyTable(this.ProjectName);
        }

        #endregion Constructors (1)

        #region Finalizers (1)

        ~ProjectRecord2()
        {
            this.Dispose(false);
        }

        #endregion Finalizers (1)

        #region Properties (5)

        public IDTMTable2 DTMTable { get; private set; }

        public string BulkDataRootPath { get; private set; }

        public string ProjectID
        {
            get { return this.fdtProjectDataRow.ProjectId; }
        }

        public string ProjectName
        {
            get { return this.fdtProjectDataRow.Name; }
        }

        public ITopologyTable2 TopologyTable { get; private set; }

        #endregion Properties (5)

        #region Methods (6)

        // Public Methods (5) 

        public void Dispose()
        {
            this.Dispose(true);

            GC.SuppressFinalize(this);
        }

        public string LoadCustomAttributes()
        {
            return this.fdtProjectDataRow.CustomAttributes;
        }

        public byte[] LoadEngineeringData()
        {
            return this.fdtProjectDataRow.EngineeringData;
        }

        /// <summary>
        /// Saving only assigns the column on the in-memory row; the next LoadCustomAttributes call
        /// returns the new value.
        /// </summary>
        public void SaveCustomAttributes(string xmlCustomAttributes)
        {
            this.fdtProjectDataRow.CustomAttributes = xmlCustomAttributes;
        }

        public void SaveEngineeringData(byte[] projectData)
        {
            this.fdtProjectDataRow.EngineeringData = projectData;
        }

        // Private Methods (1) 

        private void Dispose(bool disposing)
        {
            // Neither branch frees anything; the method only records disposal, so repeated calls
            // from Dispose and the finalizer do no harm.
            if (!this.disposed)
            {
                if (disposing)
                {
                }
            }

            this.disposed = true;
        }

        #endregion Methods (6)
    }
}
