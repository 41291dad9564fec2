namespace LANLAVAN.BRAMENO.Fdt.AutoConnect
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Reflection;
    using LANLAVAN.BRAMENO.Base;
    using LANLAVAN.BRAMENO.EventArguments;
    using LANLAVAN.BRAMENO.Fdt.Exceptions;
    using LANLAVAN.BRAMENO.Fdt.Properties;
    using LANLAVAN.BRAMENO.Helpers;
    using LANLAVAN.BRAMENO.Tasks;

    /// <summary>
    /// Runs the connection wizard steps as a background task.
    /// </summary>
    [CLSCompliant(false)]
    public class ConnectionWizard : TaskItem, IConnectionWizard
    {
        /// <summary>
        /// The connection wizard document associated with the wizard.
        /// </summary>
        private readonly IConnectionDocument connectionDocument;

        /// <summary>
        /// The fdt container associated with the wizard.
        /// </summary>
        private readonly IFdtContainer fdtContainer;

        /// <summary>
        /// The background worker that runs the wizard steps.
        /// </summary>
        private BackgroundWorker backgroundWorker;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionWizard"/> class.
        /// </summary>
        /// <param name="fdtContainer">
        /// The description of which fdt container the connection wizard is initiated
        /// for.
        /// </param>
        /// <param name="communicationUnits">
        /// An array of communication units that the wizard may use as input. 
        /// </param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "OK here.")]
        public ConnectionWizard(IFdtContainer fdtContainer, ReadOnlyCollection<ICommunicationUnit> communicationUnits)
            : base(fdtContainer == null ? null : fdtContainer.Host.TaskHandler, new TranslatableString("ConnectionWizardProgressTitle", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName), new TranslatableString("StartingConnectionWizard", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName), 100)
        {
            // Cancellation support lets Cancel set CancellationPending. DoWork checks it only
            // between steps, so a step already running, such as an open dialog, finishes first.
            this.backgroundWorker = new BackgroundWorker
            {
                WorkerSupportsCancellation = true
            };
            this.backgroundWorker.DoWork += this.DoWork;
            this.backgroundWorker.RunWorkerCompleted += this.RunWorkerCompleted;

            this.fdtContainer = fdtContainer;
            this.connectionDocument = new ConnectionDocument(this, communicationUnits);
        }

        /// <summary>
        /// Gets the connection wizard document associated with the wizard.
        /// </summary>
        public IConnectionDocument ConnectionDocument
        {
            get { return this.connectionDocument; }
        }

        /// <summary>
        /// Gets the fdt container associated with the wizard.
        /// </summary>
        public IFdtContainer FdtContainer
        {
            get { return this.fdtContainer; }
        }

        /// <summary>
        /// Cancels the operation.
        /// </summary>
        /// <returns>True upon success, otherwise false.</returns>
        public override bool Cancel()
        {
            // This pumps events until Status leaves Running, which happens in RunWorkerCompleted,
            // for at most one hour. It returns true even when the hour runs out.
            this.backgroundWorker.CancelAsync();
            this.FdtContainer.Host.UserInterface.WaitWhileTrueAndDoEvents(this.IsRunning, TimeSpan.FromHours(1));
            return true;
        }

        /// <summary>
        /// Reports the progress to the task handler.
        /// </summary>
        /// <param name="text">
        /// The text to use for the task.
        /// </param>
        /// <param name="percentage">
        /// The percentage that the task is now in.
        /// </param>
        public void ReportProgress(ITranslatableString text, int percentage)
        {
            // ProgressItem may be null, and then nothing is reported. A null text keeps the
            // previous text while the percentage still updates.
            if (this.ProgressItem != null)
            {
                if (text != null)
                {
                    this.ProgressItem.SetText(text);
                }

                this.ProgressItem.Percentage = percentage;
            }
        }

        /// <summary>
        /// Starts the wizard.
        /// </summary>
        public override void Start()
        {
            // Start is accepted only from Scheduled, so a running or finished wizard cannot be
            // started again.
            if (this.Status != AsyncOperationStatus.Scheduled)
            {
                throw new FdtException(Resources.ScanTaskIsAlreadyRunning);
            }

            // Status is set before the worker starts, so IsRunning is already true when Cancel
            // waits on it.
            this.Status = AsyncOperationStatus.Running;
            this.backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Releases unmanaged and managed resources.
        /// </summary>
        /// <param name="disposing">
        /// True if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (this.backgroundWorker != null)
            {
                // The handlers are detached before disposal so the worker keeps no reference to
                // this wizard.
                this.backgroundWorker.DoWork -= this.DoWork;
                this.backgroundWorker.RunWorkerCompleted -= this.RunWorkerCompleted;
                this.backgroundWorker.Dispose();
                this.backgroundWorker = null;
            }
        }

        /// <summary>
        /// Does the asynchronous work.
        /// </summary>
        /// <param name="sender">
        /// The background worker object calling the method.
        /// </param>
        /// <param name="e">
        /// Arguments to the Do Work method.
        /// </param>
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            // Each pass runs the step for the current document state, and that step moves the
            // state forward. Progress goes 5, 10, 15, 20 and then 100. The loop ends by return, by
            // exception, or by a pending cancellation.
            while (!this.backgroundWorker.CancellationPending)
            {
                switch (this.ConnectionDocument.State)
                {
                    case ConnectionWizardState.Uninitialized:
                    {
                        var progressText = new TranslatableString("CreatingFdtProject", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);
                        this.ReportProgress(progressText, 5);

                        this.ConnectionDocument.CreateNewFdtProject();
                        break;
                    }

                    case ConnectionWizardState.FdtProjectCreated:
                    {
                        var progressText = new TranslatableString("SelectingCommunicationUnit", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);
                        this.ReportProgress(progressText, 10);

                        this.ConnectionDocument.SelectCommunicationUnit();
                        break;
                    }

                    case ConnectionWizardState.CommunicationUnitSelected:
                    {
                        var progressText = new TranslatableString("SelectCommunicationDtmToUse", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);
                        this.ReportProgress(progressText, 15);

                        this.ConnectionDocument.SelectCommunicationDtmToUse();
                        break;
                    }

                    case ConnectionWizardState.CommunicationDtmToUseSelected:
                    {
                        var progressText = new TranslatableString("CheckForNeededConfigurationOfCommunicationDtm", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);
                        this.ReportProgress(progressText, 20);

                        this.ConnectionDocument.CheckForCommunicationDtmConfiguration();
                        break;
                    }

                    case ConnectionWizardState.CheckedForCommunicationDtmConfiguration:
                    {
                        var progressText = new TranslatableString("CommunicationWizardHasCompleted", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);
                        this.ReportProgress(progressText, 100);

                        // CheckedForCommunicationDtmConfiguration is the only state that ends the
                        // run as completed.
                        return;
                    }

                    case ConnectionWizardState.Canceled:
                    {
                        // Setting e.Cancel makes RunWorkerCompleted see Cancelled and mark the
                        // task Canceled instead of Completed.
                        e.Cancel = true;
                        return;
                    }

                    default:
                    {
                        var exceptionMessage = string.Format(
                            CultureInfo.CurrentUICulture,
                            Resources.ConnectionWizardDoesNotSupportTheState_Yet,
                            this.ConnectionDocument.State);

                        // BackgroundWorker catches exceptions thrown here and in the document
                        // steps and passes them to RunWorkerCompleted as e.Error.
                        throw new FdtException(exceptionMessage);
                    }
                }
            }

            e.Cancel = true;
        }

        /// <summary>
        /// Gets a value indicating whether the connection wizard operation is running.
        /// </summary>
        /// <returns>
        /// True if the connection wizard operation is running, otherwise false.
        /// </returns>
        private bool IsRunning()
        {
            return this.Status == AsyncOperationStatus.Running;
        }

        /// <summary>
        /// Is run when the Background worker has completed.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">
        /// The <see cref="RunWorkerCompletedEventArgs"/> instance containing the event data.
        /// </param>
        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancelled is checked before Error. A canceled run stores no error, and a failed run
            // keeps the exception in ErrorInformation.
            if (e.Cancelled)
            {
                // Progress is closed only if it is still active, in all three branches.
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

                this.Status = AsyncOperationStatus.Failed;
                this.ErrorInformation = e.Error;
            }
            else
            {
                if (this.ProgressItem.IsProgressActive)
                {
                    this.ProgressItem.SetComplete();
                }

                this.Status = AsyncOperationStatus.Completed;
                this.ErrorInformation = null;
            }
        }
    }
}
