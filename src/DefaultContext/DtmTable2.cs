using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using OEMFDTContainer.Runtime.Callbacks;
using LANLAVAN.BRAMENO.Fdt.DefaultContext.DataSet;

namespace LANLAVAN.BRAMENO.Fdt.DefaultContext
{
	/// <summary>
	/// Represents a DTM table.
	/// </summary>
	[SuppressMessage("Microsoft.Interoperability", "CA1404:CallGetLastErrorImmediatelyAfterPInvoke", Justification = "This class does not contain any PInvoke calls.")]
	[CLSCompliant(false)]
	public class DtmTable2 : IDTMTable2
	{
		/// <summary>
		/// Rows of this table belong to an FdtProjectDataSet; the project id for new rows is read
		/// from that data set's Project table.
		/// </summary>
		private readonly FdtProjectDataSet.DtmDataTable dtmDataTable;
		private readonly IFdtContainerHost host;

		/// <summary>
		/// Initializes a new instance of the <see cref="DtmTable2"/> class.
		/// </summary>
		/// <param name="host">The <see cref="IFdtContainerHost"/> creating this instance.</param>
		/// <param name="dtmDataTable">The <see cref="FdtProjectDataSet.DtmDataTable"/>.</param>
		public DtmTable2(IFdtContainerHost host, FdtProjectDataSet.DtmDataTable dtmDataTable)
		{
			this.host = host;
			this.dtmDataTable = dtmDataTable;
		}

		/// <summary>
		/// Gets the <see cref="IFdtContainerHost"/> creating this instance.
		/// </summary>
		/// <value>The host.</value>
		public IFdtContainerHost Host
		{
			get { return host; }
		}

		/// <summary>
		/// Gets the project id.
		/// </summary>
		/// <value>Returns the project id of the current project.</value>
		private long ProjectId
		{
			get
			{
				// A table not attached to an FdtProjectDataSet yields project id 0 instead of
				// throwing.
				FdtProjectDataSet dataSet = dtmDataTable.DataSet as FdtProjectDataSet;
				if (dataSet == null)
				{
					return 0;
				}

				// Only the first project row is consulted, so the data set is expected to hold one
				// project; an empty Project table makes Rows[0] throw rather than return 0.
				FdtProjectDataSet.ProjectRow projectRow = dataSet.Project.Rows[0] as FdtProjectDataSet.ProjectRow;
				if (projectRow == null)
				{
					return 0;
				}

				return projectRow.Id;
			}
		}

		#region IDTMTable Members

		/// <summary>
		/// Gets the <see cref="IDTMRecord"/> with the specified DTM id.
		/// </summary>
		public IDTMRecord2 this[string dtmId]
		{
			get
			{
				// Single quotes are doubled so an id like O'Brien becomes 'O''Brien' in the
				// DataTable filter expression; a null id formats as an empty string, so DtmId = ''
				// is searched.
				string filter = string.Format(CultureInfo.InvariantCulture, "DtmId = '{0}'", dtmId == null ? null : dtmId.Replace("'", "''"));
				System.Data.DataRow[] rows = dtmDataTable.Select(filter);
				// Duplicate ids are not rejected by Add, so only the first matching row is
				// returned.
				if (rows.Length > 0)
				{
					FdtProjectDataSet.DtmRow dtmRow = rows[0] as FdtProjectDataSet.DtmRow;
					if (dtmRow == null)
					{
						return null;
					}

					// The record wrapper is created once and cached on the row, so repeated
					// lookups return the same instance.
					return dtmRow.FdtRecord ?? (dtmRow.FdtRecord = Host.ContextFactory.CreateDtmRecord(dtmRow));
				}
				return null;
			}
		}

		/// <summary>
		/// Gets the <see cref="IDTMRecord"/> with the specified index.
		/// </summary>
		public IDTMRecord2 this[int index]
		{
			get
			{
				// Indexes at or past Count return null, but a negative index is not checked and
				// throws from Rows.
				if (index >= dtmDataTable.Rows.Count)
				{
					return null;
				}

				FdtProjectDataSet.DtmRow dtmRow = dtmDataTable.Rows[index] as FdtProjectDataSet.DtmRow;
				if (dtmRow == null)
				{
					return null;
				}

				return dtmRow.FdtRecord ?? (dtmRow.FdtRecord = Host.ContextFactory.CreateDtmRecord(dtmRow));
			}
		}

		/// <summary>
		/// Adds the specified DTM to the container.
		/// </summary>
		/// <param name="dtmId">The DTM id.</param>
		/// <returns>The newly added <see cref="IDTMRecord"/> or <see langword="null"/> on error.</returns>
		public IDTMRecord2 Add(string dtmId)
		{
			// No duplicate check is made here; adding an existing id creates a second row that the
			// string indexer and RemoveDTM never reach.
			FdtProjectDataSet.DtmRow dtmRow = dtmDataTable.NewDtmRow();
			dtmRow.ProjectId = ProjectId;
			dtmRow.DtmId = dtmId;

			// The row must be added before the record is created so the record wraps a row that is
			// already part of the table.
			dtmDataTable.AddDtmRow(dtmRow);

			return dtmRow.FdtRecord ?? (dtmRow.FdtRecord = Host.ContextFactory.CreateDtmRecord(dtmRow));
		}

		/// <summary>
		/// Returns the current <see cref="IDTMRecord"/> count.
		/// </summary>
		/// <returns>Count of <see cref="IDTMRecord"/>.</returns>
		public int Count()
		{
			return dtmDataTable.Rows.Count;
		}

		/// <summary>
		/// Removes the specified DTM from the container.
		/// </summary>
		/// <param name="dtmId">The DTM id.</param>
		public void RemoveDTM(string dtmId)
		{
			// Same quoting rule as the string indexer; only the first matching row is removed.
			string filter = string.Format(CultureInfo.InvariantCulture, "DtmId = '{0}'", dtmId == null ? null : dtmId.Replace("'", "''"));
			System.Data.DataRow[] rows = dtmDataTable.Select(filter);
			if (rows.Length > 0)
			{
				FdtProjectDataSet.DtmRow dtmRow = rows[0] as FdtProjectDataSet.DtmRow;
				if (dtmRow == null)
				{
					return;
				}

				// Dependent instance data is deleted before its parent row, children first, and
				// each cached record is cleared so no stale wrapper outlives its row.
				if (dtmRow.DtmInstanceDataRow != null)
				{
					foreach (FdtProjectDataSet.DtmInstanceDataRecordRow dtmInstanceDataRecordRow in
						dtmRow.DtmInstanceDataRow.GetDtmInstanceDataRecordRows())
					{
						dtmInstanceDataRecordRow.FdtRecord = null;
						dtmInstanceDataRecordRow.Delete();
					}
					dtmRow.DtmInstanceDataRow.FdtRecord = null;
					dtmRow.DtmInstanceDataRow.Delete();
				}

				dtmRow.FdtRecord = null;
				// Delete marks the row for deletion; an Added row is removed outright, other rows
				// stay until changes are accepted.
				dtmRow.Delete();
			}
		}

		#endregion
	}
}
