#region Using Directives

using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using LANLAVAN.BRAMENO.EventArguments;
using LANLAVAN.BRAMENO.Helpers;
using LANLAVAN.BRAMENO.Tasks;

#endregion

namespace LANLAVAN.BRAMENO.Fdt.Print
{
	/// <summary>
	/// Provides an implementation of a <see cref="T:LANLAVAN.BRAMENO.Tasks.TaskItem"/> for creating a printout of a <see cref="IPrintProject"/> using the OemCallback.
	/// </summary>
	[CLSCompliant(false)]
	public class PrintProjectFormatterUpload : TaskItem, IPrintProjectFormatter
	{
		private readonly IFdtContainerHost host;
		private readonly IPrintProject printProject;
		private BackgroundWorker backgroundWorker;

		private string output;

		/// <summary>
		/// Initializes a new instance of the <see cref="PrintProjectFormatterUpload"/> class.
		/// </summary>
		/// <param name="host">The <see cref="IFdtContainerHost"/> this print process gets created from.</param>
		/// <param name="printProject">The <see cref="IPrintProject"/> to print.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "OK here.")]
		public PrintProjectFormatterUpload(IFdtContainerHost host, IPrintProject printProject)
			: base(host != null ? host.TaskHandler : null, new TranslatableString("PrintTask", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName), new TranslatableString("CreatingReport", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName), BasicProgressMode.Determined)
		{
			// A null host passes a null task handler to the base instead of throwing, but Print
			// and DoWork dereference the host.
			this.printProject = printProject;

			this.host = host;

			// Cancellation support is enabled so Cancel can call CancelAsync. Both handlers are
			// removed again in Dispose.
			this.backgroundWorker = new BackgroundWorker();
			this.backgroundWorker.WorkerSupportsCancellation = true;
			this.backgroundWorker.DoWork += this.DoWork;
			this.backgroundWorker.RunWorkerCompleted += this.RunWorkerCompleted;
		}

		/// <summary>
		/// Gets the host.
		/// </summary>
		public IFdtContainerHost Host
		{
			get { return this.host; }
		}

		/// <summary>
		/// Gets the output of the Fdt.UploadDeviceReport.
		/// </summary>
		public string Output
		{
			get { return this.output; }
		}

		/// <summary>
		/// Gets the print project.
		/// </summary>
		public IPrintProject PrintProject
		{
			get
			{
				return this.printProject;
			}
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		/// <param name="disposing">if set to <c>true</c> resources associated with managed objects, that are disposable also get disposed.</param>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (this.backgroundWorker != null)
			{
				// Handlers are detached before disposal, and the field is cleared so a second
				// Dispose skips this block.
				this.backgroundWorker.DoWork -= this.DoWork;
				this.backgroundWorker.RunWorkerCompleted -= this.RunWorkerCompleted;
				this.backgroundWorker.Dispose();
				this.backgroundWorker = null;
			}
		}

		/// <summary>
		/// Cancels this task.
		/// </summary>
		/// <returns>A value indicating if the cancellation has been successfully.</returns>
		public override bool Cancel()
		{
			// Marked first because Print checks this canceled flag, so a run that has not yet
			// reached the callback returns an empty report.
			this.ProgressItem.SetCanceled();

			this.backgroundWorker.CancelAsync();

			// Pumps UI events until RunWorkerCompleted moves Status off Started or one hour
			// passes. True is returned in either case.
			this.host.UserInterface.WaitWhileTrueAndDoEvents(this.IsRunning, TimeSpan.FromHours(1.0));

			return true;
		}

		/// <summary>
		/// Loads the print file.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <returns>
		/// The file content.
		/// </returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "OK here.")]
		public string LoadPrintFile(string fileName)
		{
			if (this.printProject.PrintPath.Exists)
			{
				// fileName is used as a search pattern in the print path. Only the first returned
				// match is read, and a missing folder or no match gives an empty string.
				FileInfo[] files = this.printProject.PrintPath.GetFiles(fileName);
				if (files.Length > 0)
				{
					// The StreamReader takes over this stream and closes it when the reader is
					// disposed.
					FileStream fileStream = new FileStream(files[0].FullName, FileMode.Open, FileAccess.Read);
					using (StreamReader sr = new StreamReader(fileStream))
					{
						return sr.ReadToEnd();
					}
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Prints this instance using an <see cref="IOemCallback"/> implementation method Fdt.UploadDeviceReport.
		/// </summary>
		/// <returns>A string which should contain the content of the print formatter.</returns>
		public string Print()
		{
			// abort when the task got canceled
			if (this.ProgressItem.IsCanceled)
			{
				return string.Empty;
			}

			if (this.Host.OemCallback != null)
			{
				// The report is whatever the callback returns, and without a callback it is empty.
				return this.Host.OemCallback.Fdt.UploadDeviceReport(this);
			}

			return string.Empty;
		}

		/// <summary>
		/// Reports the progress.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="percentage">The percentage.</param>
		public void ReportProgress(ITranslatableString text, int percentage)
		{
			// Progress updates are dropped when there is no progress item.
			if (this.ProgressItem != null)
			{
				this.ProgressItem.SetText(text);
				this.ProgressItem.Percentage = percentage;
			}
		}

		/// <summary>
		/// Starts the print formatter.
		/// </summary>
		public override void Start()
		{
			// Status is set before the worker starts, so IsRunning is already true when Cancel
			// waits on it.
			this.Status = AsyncOperationStatus.Started;
			this.backgroundWorker.RunWorkerAsync();
		}
		
		private void DoWork(object sender, DoWorkEventArgs e)
		{
			// The application stays locked for the whole callback. It is unlocked in finally even
			// if Print throws, and that exception then reaches RunWorkerCompleted as e.Error.
			System.Guid fdtWindowHandle = this.Host.FdtUserInterface.LockApplication(null);

			try
			{
				// Written on the worker thread. Read Output only after the task has completed.
				this.output = this.Print();
				e.Cancel = this.ProgressItem.IsCanceled;
			}
			finally
			{
				this.Host.FdtUserInterface.UnlockApplication(fdtWindowHandle);
			}
		}

		private bool IsRunning()
		{
			return (this.Status == AsyncOperationStatus.Started);
		}

		private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Cancelled)
			{
				// Only an active progress item is closed, so one already marked canceled by Cancel
				// is left alone.
				if (this.ProgressItem.IsProgressActive)
				{
					this.ProgressItem.SetCanceled();
				}

				this.Status = AsyncOperationStatus.Canceled;
				this.ErrorInformation = null;
			}
			else if (e.Error != null)
			{
				if (this.ProgressItem.IsProgressActive)
				{
					this.ProgressItem.SetCanceled();
				}

				this.Status = AsyncOperationStatus.Error;
				// The worker's exception is kept for callers in ErrorInformation.
				this.ErrorInformation = e.Error;
			}
			else
			{
				if (this.ProgressItem.IsProgressActive)
				{
					this.ProgressItem.SetComplete();
				}

				this.Status = AsyncOperationStatus.CompletedSuccessfully;
				this.ErrorInformation = null;
			}
		}
	}
}
