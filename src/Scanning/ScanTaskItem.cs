/*
 * Runs a device scan over several communication channels on a background worker and gathers what
 * the channels find into one shared list of scan results. Callers add channels while the task is
 * still unstarted, then call Start, which locks the application and runs DoWork. DoWork asks each
 * channel in turn to scan, waits for its response, reads device identification and has the channel
 * append its results. Channel progress events feed ReportProgress, which rolls channel percentages
 * into this task's own progress. When the worker ends, RunWorkerCompleted sets the final status,
 * passes the task to the host user interface unless canceled, raises ScanResultProcessed and
 * unlocks the application.
 */
namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using LANLAVAN.BRAMENO.EventArguments;
    using LANLAVAN.BRAMENO.Exceptions;
    using LANLAVAN.BRAMENO.Exception;
    using LANLAVAN.BRAMENO.Fdt.Exceptions;
    using LANLAVAN.BRAMENO.Helpers;
    using LANLAVAN.BRAMENO.Tasks;
    using global::Fdt.Communication;
    using log4net;
    using LANLAVAN.BRAMENO.Fdt.Properties;

    /// <summary>
    /// Represents a task to establish several communication channels and to scan for devices and networks.
    /// </summary>
    /// <threadsafety instance="true" static="true"/>
    [CLSCompliant(false)]
    public class ScanTaskItem : TaskItem, IScanTaskItem
    {
        /// <summary>
        /// Base name of the resource table that CreateText passes with each resource key, so that
        /// progress texts can be translated later.
        /// </summary>
        private const string ResourcesBaseName = "LANLAVAN.BRAMENO.Fdt.Properties.Resources";
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Channels in the order they were added; DoWork scans them in this order. Code that locks
        /// guards this list by locking the collection object itself.
        /// </summary>
        private readonly Collection<IScanTaskItemChannel> commChannelItems = new Collection<IScanTaskItemChannel>();
        private readonly IFdtContainerHost host;
        /// <summary>
        /// Filled by the channels through FillScanResult during DoWork, then read by
        /// PerformAllActions and by the host once the worker has completed.
        /// </summary>
        private readonly Collection<IScanResultItem> scanResultItems = new Collection<IScanResultItem>();
        private BackgroundWorker backgroundWorker;
        /// <summary>
        /// Backing delegate for ScanResultProcessed, changed only through the compare-and-swap
        /// loops in the event accessors.
        /// </summary>
        private EventHandler scanResultProcessed;
        /// <summary>
        /// Passed to every ScanTaskItemChannel created in AddCommChannel, so it must be set before
        /// channels are added, as the constructor does.
        /// </summary>
        private bool silent;
        /// <summary>
        /// Initializes a new instance of the <see cref="ScanTaskItem"/> class.
        /// </summary>
        /// <param name="host">An <see cref="IFdtContainerHost"/> instance.</param>
        /// <param name="silent">sets the flag if the dtm dll does not need to have the window flag on every channel</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "OK here.")]
        public ScanTaskItem(IFdtContainerHost host, bool silent)
            : base(host == null ? null : host.TaskHandler, CreateText("ScanTask"), CreateText("CreatingScanTask"), 100)
        {
            // A null host can reach this line, because the base call passes a null task handler
            // instead of dereferencing it.
            this.host = host;
            Silent = silent;
            // Cancellation support is needed because Cancel calls CancelAsync on this worker;
            // BackgroundWorker throws InvalidOperationException from CancelAsync when it is not
            // enabled.
            this.backgroundWorker = new BackgroundWorker { WorkerSupportsCancellation = true };
            this.backgroundWorker.DoWork += this.DoWork;
            // Both handlers are detached again in Dispose before the worker is released.
            this.backgroundWorker.RunWorkerCompleted += this.RunWorkerCompleted;
        }

        /// <summary>
        /// Occurs after completion of <see cref="ScanTaskItem"/> and after all actions have been processed.
        /// Use this method fire some events if within the ScanTaskItem the device topology nodes are changed.
        /// </summary>
        public event EventHandler ScanResultProcessed
        {
            // Reads the current delegate, builds the combined one and stores it only if no other
            // thread changed the field in between; otherwise it retries with the newer value, so
            // concurrent subscriptions are not lost.
            add
            {
                EventHandler handler, oldValue;
                do
                {
                    oldValue = scanResultProcessed;
                    handler = (EventHandler)Delegate.Combine(oldValue, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref this.scanResultProcessed, handler, oldValue)
                    != oldValue);
            }
            // Same compare-and-swap loop as add, using Delegate.Remove; removing a handler that is
            // not subscribed leaves the list as it is.
            remove
            {
                EventHandler handler, oldValue;
                do
                {
                    oldValue = scanResultProcessed;
                    handler = (EventHandler)Delegate.Remove(oldValue, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref this.scanResultProcessed, handler, oldValue)
                    != oldValue);
            }
        }

        /// <inheritdoc/>
        public ReadOnlyCollection<IScanTaskItemChannel> CommChannelItems
        {
            // Wraps the live list rather than a copy, so channels added later are visible through
            // the returned wrapper, while callers cannot modify it.
            get { return new ReadOnlyCollection<IScanTaskItemChannel>(this.commChannelItems); }
        }

        /// <inheritdoc/>
        public IFdtContainerHost Host
        {
            get { return this.host; }
        }

        /// <inheritdoc/>
        public ReadOnlyCollection<IScanResultItem> ScanResultItems
        {
            get { return new ReadOnlyCollection<IScanResultItem>(this.scanResultItems); }
        }

        /// <summary>
        /// sets the flag if the dtm dll does not need to have the window flag on every channel
        /// </summary>
        public bool Silent
        {
            get { return silent; }
            private set { silent = value; }
        }

        /// <inheritdoc/>
        public IScanTaskItemChannel AddCommChannel(IFdtNetworkTopologyNodeCommChannel commChannel)
        {
            // Channels added through this overload are scanned in ScanMode.Unpublished.
            return AddCommChannel(commChannel, ScanMode.Unpublished);
        }

        /// <inheritdoc/>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "OK here.")]
        public IScanTaskItemChannel AddCommChannel(IFdtNetworkTopologyNodeCommChannel commChannel, ScanMode scanMode)
        {
            // Channels can be added only before Start. After Start, or after a Cancel on an
            // unstarted task, this throws, and the message includes the current status.
            if (Status != AsyncOperationStatus.NotStarted)
            {
                var message = string.Format(
                    CultureInfo.CurrentUICulture,
                    Properties.Resources.PleaseAddAllChannelsBeforeStartingScanTaskCurrentStatusIs_,
                    Status);
                throw new FdtException(message);
            }

            lock (this.commChannelItems)
            {
                // Adding the same comm channel twice returns the existing item, which keeps the
                // scan mode it was first created with.
                var scanTaskItem = this.FindCommChannelItem(commChannel);

                if (scanTaskItem == null)
                {
                    scanTaskItem = new ScanTaskItemChannel(this.host, commChannel, scanMode, Silent);

                    // These subscriptions make every progress change of a channel recompute the
                    // overall percentage of this task.
                    scanTaskItem.ProgressItem.Changed += this.CommChannelItemProgressChanged;
                    scanTaskItem.ProgressItem.Canceled += this.CommChannelItemProgressCanceled;
                    scanTaskItem.ProgressItem.Completed += this.CommChannelItemProgressCompleted;

                    this.commChannelItems.Add(scanTaskItem);
                }

                return scanTaskItem;
            }
        }

        /// <inheritdoc/>
        public override bool Cancel()
        {
            // An unstarted task has no running worker, so it is marked canceled at once, removed
            // from the task handler and reports true.
            if (Status == AsyncOperationStatus.NotStarted)
            {
                Status = AsyncOperationStatus.Canceled;
                this.ProgressItem.Cancel();
                TaskHandler.Remove(this);
                return true;
            }
            else
            {
                // Each channel is canceled first, so that DoWork sees IsCanceled at its next check
                // and stops; only then is the worker asked to stop.
                foreach (IScanTaskItemChannel e in this.commChannelItems)
                    e.Cancel();

                this.backgroundWorker.CancelAsync();

                // Pumps UI events while the status stays Running, for at most 30 seconds;
                // RunWorkerCompleted ends the wait by changing the status. The helper's result is
                // returned.
                return Host.UserInterface.WaitWhileTrueAndDoEvents(this.IsRunning, TimeSpan.FromSeconds(30));
            }
        }

        /// <inheritdoc/>
        public IScanTaskItemChannel FindCommChannelItem(IFdtNetworkTopologyNodeCommChannel commChannel)
        {
            lock (this.commChannelItems)
            {
                // Interface-typed operands compare with ==, which is reference equality, so only
                // the same channel object matches.
                var items = this.commChannelItems.Where(item => item.CommChannel == commChannel);
                return items.FirstOrDefault();
            }
        }

        /// <inheritdoc/>
        public void PerformAllActions()
        {
            // Runs each result's action in list order. A BaseException is logged at debug level
            // only and the loop goes on with the next result; other exceptions propagate to the
            // caller.
            foreach (var scanResultItem in ScanResultItems)
            {
                try
                {
                    scanResultItem.PerformAction();
                }
                catch (BaseException e)
                {
                    if (Logger.IsDebugEnabled)
                    {
                        var message = ExceptionHelper.BuildExceptionMessage(Properties.Resources.ErrorExecutingAction, e);

                        Logger.Debug(message);
                    }
                }
            }
        }

        /// <inheritdoc/>
        public void ReportProgress(ITranslatableString text)
        {
            if (this.ProgressItem != null)
            {
                double percentageSum = 0;
                // Every channel has the same weight. With four channels each counts 25, so
                // channels at 100, 50, 0 and 0 percent give 25 + 12.5 = 37.5. Channels without a
                // progress item add nothing.
                double percentageEachChannelItem = 100.0 / this.commChannelItems.Count;
                foreach (IScanTaskItemChannel channelItem in this.commChannelItems)
                {
                    if (channelItem.ProgressItem != null)
                    {
                        percentageSum
                            += percentageEachChannelItem * channelItem.ProgressItem.Percentage / 100;
                    }
                }

                // A null text keeps the current text and updates only the percentage.
                if (text != null)
                {
                    this.ProgressItem.SetText(text);
                }

                // Math.Round with this overload rounds halves to the even neighbour, so 37.5
                // becomes 38 and 12.5 becomes 12.
                this.ProgressItem.Percentage = (int)Math.Round(percentageSum, 0);
            }
        }

        /// <inheritdoc/>
        public override void Start()
        {
            // A task starts only once; a second call, or a call after Cancel, throws.
            if (Status != AsyncOperationStatus.NotStarted)
            {
                throw new FdtException(Resources.ScanTaskIsAlreadyRunning);
            }

            // Status is set before the worker starts, so that IsRunning and Cancel already see
            // Running and a second Start is rejected.
            Status = AsyncOperationStatus.Running;
            // The matching UnlockApplication call is in the outer finally block of
            // RunWorkerCompleted.
            Host.FdtUserInterface.LockApplication(null, Id);
            this.backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Do whatever to dispose the element.
        /// </summary>
        /// <param name="disposing">Indicates if dispose is called through <see cref="IDisposable.Dispose"/>
        /// or through destructor.</param>
        protected override void Dispose(bool disposing)
        {
            // After the base cleanup, this task disposes the channels and scan results it holds
            // and releases its worker.
            base.Dispose(disposing);

            // Dispose all elements of the item collection.
            lock (this.commChannelItems)
            {
                // Unsubscribe all commChannels
                foreach (IScanTaskItemChannel item in this.commChannelItems)
                {
                    // Handlers are detached before disposal so that disposed channels can no
                    // longer drive this task's progress.
                    item.ProgressItem.Changed -= this.CommChannelItemProgressChanged;
                    item.ProgressItem.Canceled -= this.CommChannelItemProgressCanceled;
                    item.ProgressItem.Completed -= this.CommChannelItemProgressCompleted;

                    var d = item as IDisposable;

                    if (d != null)
                    {
                        d.Dispose();
                    }
                }

                this.commChannelItems.Clear();
            }

            lock (this.scanResultItems)
            {
                foreach (IScanResultItem item in this.scanResultItems)
                {
                    var d = item as IDisposable;

                    if (d != null)
                    {
                        d.Dispose();
                    }
                }

                this.scanResultItems.Clear();
            }

            // The null check skips this block on a repeated call, since the worker field has
            // already been cleared.
            if (this.backgroundWorker != null)
            {
                this.backgroundWorker.DoWork -= this.DoWork;
                this.backgroundWorker.RunWorkerCompleted -= this.RunWorkerCompleted;
                this.backgroundWorker.Dispose();
                this.backgroundWorker = null;
            }
        }

        /// <summary>
        /// Builds a translatable text from a resource key in this assembly's resource table, with
        /// no format arguments.
        /// </summary>
        private static TranslatableString CreateText(string resourceName)
        {
            return new TranslatableString(
                resourceName,
                ResourcesBaseName,
                Assembly.GetExecutingAssembly().FullName,
                new string[0]);
        }

        /// <summary>
        /// The three channel progress handlers all do the same thing: recompute the overall
        /// progress and show the sending channel's current text.
        /// </summary>
        private void CommChannelItemProgressCanceled(object sender, ProgressEventArgs e)
        {
            ReportProgress(e.Item.TranslatableText);
        }

        private void CommChannelItemProgressChanged(object sender, ProgressEventArgs e)
        {
            ReportProgress(e.Item.TranslatableText);
        }

        private void CommChannelItemProgressCompleted(object sender, ProgressEventArgs e)
        {
            ReportProgress(e.Item.TranslatableText);
        }

        /// <summary>
        /// Runs on the worker thread. Cancellation is checked before the request and again between
        /// each later step; setting e.Cancel and breaking makes RunWorkerCompleted see Cancelled. A
        /// channel whose response is not pending after the request is passed over without waiting
        /// or reading results.
        /// </summary>
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            TranslatableString text;

            foreach (IScanTaskItemChannel channel in this.commChannelItems)
            {
                if (channel.IsCanceled)
                {
                    e.Cancel = true;
                    text = CreateText("ScanningHasBeenCanceled");
                    ReportProgress(text);
                    break;
                }

                channel.SendScanRequestOnChannel();

                if (channel.IsScanResponsePending)
                {
                    // usually the different channels can be scanned very quickly (normally a few seconds are
                    // enough), but if no device responds to the scan request (e.g. because of communication
                    // errors) the scan tries to scan the whole address space 1 -> 65535, and that can take hours.
                    // That's the reason for the timeout of 15 minutes we set here.
                    if (channel.ScanResponseArrived.WaitOne(TimeSpan.FromMinutes(15)))
                    {
                        // Cancel may arrive during the long wait, so it is checked again before
                        // identification is read.
                        if (channel.IsCanceled)
                        {
                            e.Cancel = true;
                            text = CreateText("ScanningHasBeenCanceled");
                            ReportProgress(text);
                            break;
                        }

                        channel.ReadIdentificationFromDevices();

                        if (channel.IsCanceled)
                        {
                            e.Cancel = true;
                            text = CreateText("ScanningHasBeenCanceled");
                            ReportProgress(text);
                            break;
                        }

                        // Channels append to the shared result list one after another, as this
                        // loop handles them in sequence.
                        channel.FillScanResult(this.scanResultItems);

                        if (channel.IsCanceled)
                        {
                            e.Cancel = true;
                            text = CreateText("ScanningHasBeenCanceled");
                            ReportProgress(text);
                            break;
                        }

                        text = CreateText("ScanningComplete");
                        ReportProgress(text);
                    }
                    else
                    {
                        // A timeout only reports a progress text; the loop goes on with the next
                        // channel, and the task can still end as succeeded.
                        text = CreateText("TimeoutWaitingForScanResponse");
                        ReportProgress(text);
                    }
                }
            }
        }

        /// <summary>
        /// Used by Cancel as the condition of the wait helper.
        /// </summary>
        private bool IsRunning()
        {
            return Status == AsyncOperationStatus.Running;
        }

        private void OnScanResultProcessed(EventArgs eventArgs)
        {
            // The field is copied to a local so that a concurrent remove between the null check
            // and the call cannot leave a null delegate.
            EventHandler handler = this.scanResultProcessed;

           if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        /// <summary>
        /// Runs when DoWork ends, normally or by exception. It closes any channel progress still
        /// active, sets Status and ErrorInformation, and then processes the result and raises the
        /// event.
        /// </summary>
        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // On cancel or error, channels with active progress are closed as canceled;
                // otherwise they are closed as complete.
                if (e.Cancelled || (e.Error != null))
                {
                    lock (this.commChannelItems)
                    {
                        foreach (IScanTaskItemChannel channelItem in this.commChannelItems)
                        {
                            var item = channelItem;
                            if (item.ProgressItem.IsProgressActive)
                            {
                                item.ProgressItem.SetCanceled();
                            }
                        }
                    }
                }
                else
                {
                    lock (this.commChannelItems)
                    {
                        foreach (IScanTaskItemChannel channelItem in this.commChannelItems)
                        {
                            var item = channelItem;
                            if (item.ProgressItem.IsProgressActive)
                            {
                                item.ProgressItem.SetComplete();
                            }
                        }
                    }
                }

                if (e.Cancelled)
                {
                    if (this.ProgressItem.IsProgressActive)
                    {
                        this.ProgressItem.SetCanceled();
                    }

                    Status = AsyncOperationStatus.Canceled;
                    ErrorInformation = null;
                }

                // If both Cancelled and Error are set, this replaces the Canceled status with
                // Failed and records the error.
                if (e.Error != null)
                {
                    Status = AsyncOperationStatus.Failed;
                    ErrorInformation = e.Error;
                    if (this.ProgressItem.IsProgressActive)
                    {
                        this.ProgressItem.SetCanceled();
                    }
                }
                else if (!e.Cancelled)
                {
                    // Succeeded is set only when the worker ended without error and without
                    // cancellation.
                    Status = AsyncOperationStatus.Succeeded;
                    ErrorInformation = null;
                    if (this.ProgressItem.IsProgressActive)
                    {
                        this.ProgressItem.SetComplete();
                    }
                }

                // Don't process the scan result after cancellation.
                try
                {
                    // The scan result is also processed after an error; only a cancellation skips
                    // it.
                    if (!e.Cancelled)
                    {
                        Host.FdtUserInterface.ProcessScanResult(this);
                    }
                }
                finally
                {
                    // fire a event after the scanresult has been processed to notify all interested parties about the
                    // result of the scantaskitem
                    OnScanResultProcessed(new EventArgs());
                }
            }
            finally
            {
                // Unlocks the application even if result processing or an event handler throws,
                // pairing with LockApplication in Start.
                Host.FdtUserInterface.UnlockApplication(Id);
            }
        }
    }
}
