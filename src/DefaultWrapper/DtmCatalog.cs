/*
 * Wraps a runtime FDT DTM catalog: it runs catalog updates, answers catalog queries, tracks how
 * long each found DTM takes to scan, and counts removed, new, upgraded, failed and unsupported
 * DTMs. Query methods pass their filter and sort to the runtime catalog and turn each entry into a
 * wrapper object through a lazily created factory. StartUpdate or SyncUpdate starts the runtime
 * update. The runtime then raises FoundDtm once per DTM, which restarts a watchdog timer and
 * records the DTM in a time-span table. The Updated event or StopUpdate ends the run, signals
 * waiters and raises UpdateFinished; the Updated event also starts a counter pass in the
 * background. The time-span table is shared by event handlers, the timer callback and the counter
 * pass, is guarded by updateTimeSpanTableLock in most places, and is written back through the
 * host's catalog manager after each change.
 */
namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Text.RegularExpressions;
    using System.Threading;
    using LANLAVAN.BRAMENO.Delegates;
    using LANLAVAN.BRAMENO.EventArguments;
    using LANLAVAN.BRAMENO.Exception;
    using LANLAVAN.BRAMENO.Fdt.Exceptions;
    using LANLAVAN.BRAMENO.Fdt.Progress;
    using LANLAVAN.BRAMENO.Fdt.Scanning;
    using LANLAVAN.BRAMENO.Helpers;
    using LANLAVAN.BRAMENO.Progress;
    using LANLAVAN.BRAMENO.Registry;
    using LANLAVAN.BRAMENO.UI;
    using log4net;
    using FrameRuntime = OEMFDTContainer.Runtime;

    /// <summary>
    /// Implements the catalog interface on top of FrameRuntime.IDTMCatalog and reports update
    /// progress as its own progress provider. It must be disposed to detach from the runtime
    /// catalog's events.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "OK here.")]
    [CLSCompliant(false)]
    public class DtmCatalog : IDtmCatalog, IDisposable, IProgressProvider
    {
        /// <summary>
        /// Resource set used for every TranslatableString key in this class, such as progress
        /// titles and progress texts.
        /// </summary>
        private const string ResourceBaseName = "LANLAVAN.BRAMENO.Fdt.Properties.Resources";

        /// <summary>
        /// Logger named after this class. Most calls check the level first so that messages are
        /// only formatted when they will be written.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Starts unsignalled and is set by EventsUpdated and StopUpdate. SyncUpdate blocks on it,
        /// and because it auto-resets, each Set releases one waiting thread.
        /// </summary>
        private readonly AutoResetEvent dtmCatalogUpdated = new AutoResetEvent(false);
        /// <summary>
        /// Makes concurrent SyncUpdate callers take turns, so each one resets and waits on
        /// dtmCatalogUpdated by itself.
        /// </summary>
        private readonly object dtmCatalogUpdatedLock = new object();
        private readonly IFdtContainer fdtContainer;
        private readonly IFdtContainerHost host;
        private readonly FdtContainerProgressEventReceiver progressEventReceiver;
        /// <summary>
        /// Guards creating and disposing the watchdog timer, which happens both on event threads
        /// and inside the timer's own callback.
        /// </summary>
        private readonly object timerLock = new object();
        /// <summary>
        /// One entry per DTM device type key (a ProgID or an FDT2 root path), holding its last scan
        /// time span and its new, updated, removed and error flags. It is loaded once in the
        /// constructor and written back to the catalog manager after each change.
        /// </summary>
        private readonly List<UpdateTimeSpanTableItem> updateTimeSpanTable = new List<UpdateTimeSpanTableItem>();
        /// <summary>
        /// Lock taken by UpdateCurrentDtmDeviceType, UpdateCurrentDtmDeviceTypeError, the timer
        /// callback and parts of the counter pass before they touch the time-span table.
        /// </summary>
        private readonly object updateTimeSpanTableLock = new object();
        /// <summary>
        /// Key of the DTM currently being scanned, with any trailing numeric suffix already
        /// stripped. Null or empty when no scan is in progress.
        /// </summary>
        private string currentDtmDeviceType;
        /// <summary>
        /// Wall-clock time at which currentDtmDeviceType was found. UpdateCurrentDtmDeviceType
        /// subtracts it from DateTime.Now to get the stored scan time span.
        /// </summary>
        private DateTime currentDtmDeviceTypeFoundAt = DateTime.MinValue;
        private bool disposed;
        /// <summary>
        /// Backing field for IsBusy. EventsProgress only forwards progress to the UI while it is
        /// true.
        /// </summary>
        private bool isBusy;
        private FrameRuntime.IDTMCatalog runtimeFrameCatalog;
        /// <summary>
        /// Watchdog timer for the DTM being scanned. It is null when no watchdog is running or when
        /// the timeout is configured as zero.
        /// </summary>
        private Timer timer;
        /// <summary>
        /// Created on first use by WrapperFactory and cleared, not replaced, on progress,
        /// completion and stop.
        /// </summary>
        private IFdtContainerWrapperFactoryDtmCatalog wrapperFactory;

        /// <summary>
        /// Keeps the host, container and runtime catalog, builds the progress receiver, and
        /// subscribes to all five runtime catalog events before any update can start. StopUpdate is
        /// passed as the cancel callback, so cancelling in the progress UI stops the update. The
        /// time-span table is loaded from the manager only when ReloadUpdateTimeSpanTable is true;
        /// otherwise it starts empty and fills as DTMs are found.
        /// </summary>
        public DtmCatalog(IFdtContainerHost host, IFdtContainer fdtContainer, FrameRuntime.IDTMCatalog runtimeFrameCatalog)
        {
            this.host = host;
            this.fdtContainer = fdtContainer;
            this.runtimeFrameCatalog = runtimeFrameCatalog;
            DtmCatalogCounters = new DtmCatalogCounters();

            // Empty argument array: the title resource takes no format arguments.
            TranslatableString progressTitle = new TranslatableString("StartingDtmCatalogProgress", ResourceBaseName, Assembly.GetExecutingAssembly().FullName, new string[0]);
            // 100 is the progress range handed to the receiver, matching the percentage scale used
            // elsewhere in this class.
            progressEventReceiver = new FdtContainerProgressEventReceiver(Host.ProgressHandler, this, progressTitle, 100, new CancelProc(StopUpdate));

            // These handlers are removed again in Dispose(true). Without that, the runtime catalog
            // would keep this instance reachable.
            this.runtimeFrameCatalog.Events.DtmError += EventsDtmError;
            this.runtimeFrameCatalog.Events.FoundDtm += EventsFoundDtm;
            this.runtimeFrameCatalog.Events.FoundDtmLoaded += EventsFoundDtmLoaded;
            this.runtimeFrameCatalog.Events.Updated += EventsUpdated;
            this.runtimeFrameCatalog.Events.Progress += EventsProgress;

            // The table is filled under its lock even here, because the same list is later shared
            // with timer and event threads.
            if (Host.FdtDtmCatalogManager.ReloadUpdateTimeSpanTable)
            {
                lock (updateTimeSpanTableLock)
                {
                    Host.FdtDtmCatalogManager.ReadUpdateTimeSpanTable(updateTimeSpanTable);
                }
            }
        }

        /// <summary>
        /// Finalizer path: Dispose(false) skips the runtime catalog and its event handlers, but
        /// still releases the wait handle and the progress receiver and stops the timer.
        /// </summary>
        ~DtmCatalog()
        {
            Dispose(false);
        }

        /// <summary>
        /// Raised once with reset counters when a counter pass starts, and again after a successful
        /// pass has stored its final values.
        /// </summary>
        public event EventHandler DtmCatalogCountersChanged;

        /// <summary>
        /// Raised with Completed from EventsUpdated or with Canceled from StopUpdate. The sender
        /// passed is null, not this catalog.
        /// </summary>
        public event EventHandler<AsyncOperationFinishedEventArgs> UpdateFinished;

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "OK here.")]
        public static ReadOnlyCollection<string> InstalledFdt2RootPaths
        {
            get
            {
                Collection<string> rootPaths = new Collection<string>();
                string commonApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                DirectoryInfo dtmsDirectory = new DirectoryInfo(Path.Combine(commonApplicationData, "FDT", "DTMs"));
                if (!dtmsDirectory.Exists)
                {
                    return new ReadOnlyCollection<string>(rootPaths);
                }

                // GetFiles with only a pattern searches the top directory, so manifests in
                // subfolders are not read.
                foreach (FileInfo manifestFile in dtmsDirectory.GetFiles("*.dtm.manifest"))
                {
                    try
                    {
                        using (FileStream stream = manifestFile.OpenRead())
                        {
                            // Each manifest is deserialised with DataContractSerializer into the
                            // FDT deployment manifest type; only its root path is used.
                            DataContractSerializer serializer = new DataContractSerializer(typeof(global::Fdt.Deployment.DtmManifest));
                            global::Fdt.Deployment.DtmManifest manifest = (global::Fdt.Deployment.DtmManifest)serializer.ReadObject(stream);
                            rootPaths.Add(manifest.DtmRootPath);
                        }
                    }
                    catch (Exception)
                    {
                        // Manifests that cannot be read are skipped.
                    }
                }

                return new ReadOnlyCollection<string>(rootPaths);
            }
        }

        /// <summary>
        /// Filled by InternalUpdateDtmCatalogCounters. It is reset at the start of each counter
        /// pass, so it reads as reset values while a pass is running.
        /// </summary>
        public DtmCatalogCounters DtmCatalogCounters { get; private set; }

        /// <summary>
        /// All device types, unfiltered and unsorted, passed through the OEM device type filter in
        /// QueryDtmDeviceTypes.
        /// </summary>
        public ReadOnlyCollection<IDtmDeviceTypeInfo> DtmDeviceTypes
        {
            get { return QueryDtmDeviceTypes(string.Empty, string.Empty); }
        }

        /// <summary>
        /// Only communication DTM device types, sorted by name. The filter text uses the runtime
        /// catalog's query expression syntax.
        /// </summary>
        public ReadOnlyCollection<IDtmDeviceTypeInfo> DtmDeviceTypesRoot
        {
            get { return QueryDtmDeviceTypes("Type = 'CommunicationDTM'", "Name ASC"); }
        }

        public bool DtmInstallationChanged
        {
            // Passed straight through from the runtime catalog; this class does not compute or
            // cache it.
            get { return RuntimeFrameCatalog.DTMInstallationChanged; }
        }

        public IFdtContainer FdtContainer
        {
            get { return fdtContainer; }
        }

        public IFdtContainerHost Host
        {
            get { return host; }
        }

        /// <summary>
        /// True from StartUpdate or SyncUpdate until the update completes or is stopped.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return isBusy;
            }

            private set
            {
                // Any change from true to false cancels the progress item, whichever path ends the
                // update. On the completed path, EventsUpdated has already called SetComplete
                // before OnUpdateFinished clears this flag.
                if (isBusy && !value)
                {
                    progressEventReceiver.SetCanceled();
                }

                isBusy = value;
            }
        }

        public DateTime LastWriteTime
        {
            // Time the catalog was last written, as reported by the manager. The counter pass
            // treats a DTM registered after this time as upgraded.
            get { return host.FdtDtmCatalogManager.LastWriteTime; }
        }

        public object ProgressContext
        {
            // The catalog itself serves as the progress context, so progress items can be traced
            // back to it.
            get { return this; }
        }

        public ITranslatableString ProgressTitle
        {
            get { return new TranslatableString("DtmCatalogUpdateTitle", ResourceBaseName, Assembly.GetExecutingAssembly().FullName, new string[0]); }
        }

        public FrameRuntime.IDTMCatalog RuntimeFrameCatalog
        {
            get { return runtimeFrameCatalog; }
        }

        public IFdtContainerWrapperFactoryDtmCatalog WrapperFactory
        {
            // Created lazily, without locking, from the host's wrapper factory on first use. Later
            // calls reuse the same instance; Clear only empties it.
            get
            {
                if (wrapperFactory == null)
                {
                    wrapperFactory = Host.WrapperFactory.CreateDtmCatalogWrapperFactory();
                }

                return wrapperFactory;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "OK here.")]
        public static DateTime? GetFdt2RegistrationDate(string dtmRootPath)
        {
            string commonApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            DirectoryInfo dtmsDirectory = new DirectoryInfo(Path.Combine(commonApplicationData, "FDT", "DTMs"));
            if (!dtmsDirectory.Exists)
            {
                return null;
            }

            foreach (FileInfo manifestFile in dtmsDirectory.GetFiles("*.dtm.manifest"))
            {
                try
                {
                    using (FileStream stream = manifestFile.OpenRead())
                    {
                        DataContractSerializer serializer = new DataContractSerializer(typeof(global::Fdt.Deployment.DtmManifest));
                        global::Fdt.Deployment.DtmManifest manifest = (global::Fdt.Deployment.DtmManifest)serializer.ReadObject(stream);
                        // Unreadable manifests are skipped, so a later matching manifest can still
                        // be found.
                        if (manifest.DtmRootPath == dtmRootPath)
                        {
                            return manifestFile.LastWriteTime;
                        }
                    }
                }
                catch (Exception)
                {
                    // Manifests that cannot be read are skipped.
                }
            }

            return null;
        }

        public global::Fdt.Dtm.DeviceIdentInfo[] DeviceIdentInfoByProtocolQuery(Guid deviceTypeId, global::Fdt.BusCategory requiredProtocol)
        {
            // Passed straight through; no wrapping and no OEM filter.
            return RuntimeFrameCatalog.DeviceIdentInfoByProtocolQuery(deviceTypeId, requiredProtocol);
        }

        public void Dispose()
        {
            // Standard dispose pattern: managed cleanup runs, and finalisation is then suppressed
            // because nothing is left for the finalizer to do.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public string GetLoggingDetails(bool writeDeviceTypeInformation, IProgressItem progressItem)
        {
            // Formatting is delegated to LoggingDetailBuilder; writeDeviceTypeInformation and
            // progressItem are passed through unchanged.
            LoggingDetailBuilder builder = new LoggingDetailBuilder();
            builder.AppendDtmCatalog(this, writeDeviceTypeInformation, progressItem);
            return builder.ToString();
        }

        public ReadOnlyCollection<IDtmDataSetFormat> QueryDtmDataSetFormats(string filterExpression, string sort)
        {
            Collection<IDtmDataSetFormat> result = new Collection<IDtmDataSetFormat>();
            foreach (FrameRuntime.DTMCatalogData.DataSetFormatEntry entry in RuntimeFrameCatalog.DataSetFormatQuery(filterExpression, sort))
            {
                result.Add(WrapperFactory.CreateDtmDataSetFormat(this, entry));
            }

            return new ReadOnlyCollection<IDtmDataSetFormat>(result);
        }

        public ReadOnlyCollection<IDtmDeviceClassification> QueryDtmDeviceClassifications(string filterExpression, string sort)
        {
            Collection<IDtmDeviceClassification> result = new Collection<IDtmDeviceClassification>();
            foreach (FrameRuntime.DTMCatalogData.DeviceClassificationEntry entry in RuntimeFrameCatalog.DeviceClassificationQuery(filterExpression, sort))
            {
                result.Add(WrapperFactory.CreateDtmDeviceClassification(this, entry));
            }

            return new ReadOnlyCollection<IDtmDeviceClassification>(result);
        }

        public ReadOnlyCollection<IDtmDeviceIdentification> QueryDtmDeviceIdentifications(string filterExpression, string sort)
        {
            Collection<IDtmDeviceIdentification> result = new Collection<IDtmDeviceIdentification>();
            foreach (FrameRuntime.DTMCatalogData.DeviceIdentificationEntry entry in RuntimeFrameCatalog.DeviceIdentificationQuery(filterExpression, sort))
            {
                result.Add(WrapperFactory.CreateDtmDeviceIdentification(this, entry));
            }

            return new ReadOnlyCollection<IDtmDeviceIdentification>(result);
        }

        public IDtmDeviceTypeInfo QueryDtmDeviceTypeByDeviceIdentInfo(global::Fdt.Dtm.DeviceIdentInfo deviceIdentInfo)
        {
            FrameRuntime.DTMCatalogData.DeviceTypeInfoEntry entry = RuntimeFrameCatalog.DeviceTypeQuery(deviceIdentInfo);
            return WrapperFactory.CreateDtmDeviceType(this, entry);
        }

        public IDtmDeviceTypeInfo QueryDtmDeviceTypeByDtmTypeInfoProvider(IDtmTypeInfoProvider dtmDeviceTypeInfoProvider)
        {
            return DtmDeviceTypes
                .Where(dtmDeviceType =>
                    string.Compare(dtmDeviceType.Name, dtmDeviceTypeInfoProvider.Name, StringComparison.OrdinalIgnoreCase) == 0
                    && (string.Compare(dtmDeviceType.Version, dtmDeviceTypeInfoProvider.Version, StringComparison.OrdinalIgnoreCase) == 0
                        || string.Compare(dtmDeviceType.Dtm.Version, dtmDeviceTypeInfoProvider.Version, StringComparison.OrdinalIgnoreCase) == 0)
                    && string.Compare(dtmDeviceType.Vendor.Name, dtmDeviceTypeInfoProvider.Vendor, StringComparison.OrdinalIgnoreCase) == 0)
                .FirstOrDefault();
        }

        public ReadOnlyCollection<IDtmDeviceTypeInfo> QueryDtmDeviceTypes(string filterExpression, string sort)
        {
            Collection<IDtmDeviceTypeInfo> result = new Collection<IDtmDeviceTypeInfo>();
            foreach (FrameRuntime.DTMCatalogData.DeviceTypeInfoEntry entry in RuntimeFrameCatalog.DeviceTypeQuery(filterExpression, sort))
            {
                IDtmDeviceTypeInfo dtmDeviceType = WrapperFactory.CreateDtmDeviceType(this, entry);
                if (Host.OemCallback == null || Host.OemCallback.DtmCatalog == null || Host.OemCallback.DtmCatalog.DtmDeviceTypeFilter(dtmDeviceType))
                {
                    result.Add(dtmDeviceType);
                }
            }

            return new ReadOnlyCollection<IDtmDeviceTypeInfo>(result);
        }

        public ReadOnlyCollection<IDtmDeviceTypeInfo> QueryDtmDeviceTypesByProtocol(global::Fdt.BusCategory requiredProtocol)
        {
            Collection<IDtmDeviceTypeInfo> result = new Collection<IDtmDeviceTypeInfo>();
            foreach (FrameRuntime.DTMCatalogData.DeviceTypeInfoEntry entry in RuntimeFrameCatalog.DeviceTypeByProtocolQuery(requiredProtocol))
            {
                result.Add(WrapperFactory.CreateDtmDeviceType(this, entry));
            }

            return new ReadOnlyCollection<IDtmDeviceTypeInfo>(result);
        }

        public ReadOnlyCollection<IDtmDeviceTypeInfo> QueryDtmDeviceTypesBySupportedDataSetFormat(Guid formatId)
        {
            Collection<IDtmDeviceTypeInfo> result = new Collection<IDtmDeviceTypeInfo>();
            foreach (FrameRuntime.DTMCatalogData.DeviceTypeInfoEntry entry in RuntimeFrameCatalog.DeviceTypeSupportingDataSetFormatQuery(formatId))
            {
                result.Add(WrapperFactory.CreateDtmDeviceType(this, entry));
            }

            return new ReadOnlyCollection<IDtmDeviceTypeInfo>(result);
        }

        public ReadOnlyCollection<IDtmDeviceTypeInfo> QueryDtmDeviceTypesByUsedDataSetFormat(Guid formatId)
        {
            Collection<IDtmDeviceTypeInfo> result = new Collection<IDtmDeviceTypeInfo>();
            foreach (FrameRuntime.DTMCatalogData.DeviceTypeInfoEntry entry in RuntimeFrameCatalog.DeviceTypeUsingDataSetFormatQuery(formatId))
            {
                result.Add(WrapperFactory.CreateDtmDeviceType(this, entry));
            }

            return new ReadOnlyCollection<IDtmDeviceTypeInfo>(result);
        }

        public ReadOnlyCollection<IDtmDeviceVendor> QueryDtmDeviceVendors(string filterExpression, string sort)
        {
            Collection<IDtmDeviceVendor> result = new Collection<IDtmDeviceVendor>();
            foreach (FrameRuntime.DTMCatalogData.DeviceVendorEntry entry in RuntimeFrameCatalog.DeviceVendorQuery(filterExpression, sort))
            {
                result.Add(WrapperFactory.CreateDtmDeviceVendor(this, entry));
            }

            return new ReadOnlyCollection<IDtmDeviceVendor>(result);
        }

        public ReadOnlyCollection<IDtmInfo> QueryDtmInfos(string filterExpression, string sort)
        {
            Collection<IDtmInfo> result = new Collection<IDtmInfo>();
            foreach (FrameRuntime.DTMCatalogData.DtmInfoEntry entry in RuntimeFrameCatalog.DTMInfoQuery(filterExpression, sort))
            {
                result.Add(WrapperFactory.CreateDtmInfo(this, entry));
            }

            return new ReadOnlyCollection<IDtmInfo>(result);
        }

        public ReadOnlyCollection<IDtmProtocol> QueryDtmProtocols(string filterExpression, string sort)
        {
            Collection<IDtmProtocol> result = new Collection<IDtmProtocol>();
            foreach (FrameRuntime.DTMCatalogData.ProtocolEntry entry in RuntimeFrameCatalog.ProtocolQuery(filterExpression, sort))
            {
                result.Add(WrapperFactory.CreateDtmProtocol(this, entry));
            }

            return new ReadOnlyCollection<IDtmProtocol>(result);
        }

        public ReadOnlyCollection<IDtmType> QueryDtmTypes(string filterExpression, string sort)
        {
            Collection<IDtmType> result = new Collection<IDtmType>();
            foreach (FrameRuntime.DTMCatalogData.DTMTypeEntry entry in RuntimeFrameCatalog.DTMTypeQuery(filterExpression, sort))
            {
                result.Add(WrapperFactory.CreateDtmType(this, entry));
            }

            return new ReadOnlyCollection<IDtmType>(result);
        }

        public ReadOnlyCollection<IDtmVendor> QueryDtmVendors(string filterExpression, string sort)
        {
            Collection<IDtmVendor> result = new Collection<IDtmVendor>();
            foreach (FrameRuntime.DTMCatalogData.DTMVendorEntry entry in RuntimeFrameCatalog.DTMVendorQuery(filterExpression, sort))
            {
                result.Add(WrapperFactory.CreateDtmVendor(this, entry));
            }

            return new ReadOnlyCollection<IDtmVendor>(result);
        }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "OK here")]
        public List<UpdateTimeSpanTableItem> ReadUpdateTimeSpanTable()
        {
            List<UpdateTimeSpanTableItem> table = new List<UpdateTimeSpanTableItem>();
            Host.FdtDtmCatalogManager.ReadUpdateTimeSpanTable(table);
            return table;
        }

        public void Save()
        {
            try
            {
                Host.FdtDtmCatalogManager.OpenFileCheck(FileMode.Create, FileAccess.Write);
                RuntimeFrameCatalog.Save();
            }
            catch (Exception exception)
            {
                string message = Properties.Resources.SavingDtmCatalogFailed;
                string displayMessage = ExceptionHelper.BuildExceptionMessage(message, exception);
                Host.UserInterface.DisplayMessage(displayMessage, Properties.Resources.DtmCatalogUpdateTitle, MessageButton.Ok, MessageType.Error, DefaultMessageButton.Ok);
                throw new FdtException(message, exception);
            }
        }

        public void StartUpdate()
        {
            try
            {
                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug(Properties.Resources.StartingAsynchronousDtmCatalogUpdate);
                }

                RuntimeFrameCatalog.Update();
                IsBusy = true;
            }
            catch (Exception exception)
            {
                throw new FdtException(Properties.Resources.CouldNotStartDtmCatalogUpdate, exception);
            }
        }

        public void StartUpdateDtmCatalogCounters()
        {
            DtmCatalogCounters.Reset();
            OnDtmCatalogCountersChanged();
            Action updateCounters = InternalUpdateDtmCatalogCounters;
            updateCounters.BeginInvoke(null, null);
        }

        public bool StopUpdate()
        {
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug(Properties.Resources.StoppingDtmCatalogUpdate);
            }

            IsBusy = false;
            RuntimeFrameCatalog.StopUpdate();
            StopDtmDeviceTypeTimer();
            UpdateCurrentDtmDeviceType(null, null);
            WrapperFactory.Clear();
            OnUpdateFinished(new AsyncOperationFinishedEventArgs(AsyncOperationStatus.Canceled));
            dtmCatalogUpdated.Set();
            return true;
        }

        public void SyncUpdate()
        {
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug(Properties.Resources.StartingSynchronousDtmCatalogUpdate);
            }

            lock (dtmCatalogUpdatedLock)
            {
                // Resetting before the update starts means a Set left over from an earlier run
                // cannot release this wait at once.
                dtmCatalogUpdated.Reset();
                RuntimeFrameCatalog.Update();
                IsBusy = true;
                dtmCatalogUpdated.WaitOne();
            }
        }

        public void SyncUpdateDtmCatalogCounters()
        {
            DtmCatalogCounters.Reset();
            OnDtmCatalogCountersChanged();
            Action updateCounters = InternalUpdateDtmCatalogCounters;
            IAsyncResult asyncResult = updateCounters.BeginInvoke(null, null);
            updateCounters.EndInvoke(asyncResult);
        }

        protected virtual void EventsDtmError(object sender, string dtmId, string message)
        {
            if (Logger.IsErrorEnabled)
            {
                Logger.Error(string.Format(CultureInfo.CurrentUICulture, Properties.Resources.DTMWithSystemId_ReportedAnError_, dtmId, message));
            }
        }

        protected virtual void EventsFoundDtm(object sender, FrameRuntime.FoundDtmEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            switch (args.MajorFdtVersion)
            {
                case 1:
                    FrameRuntime.FoundFdt12xDtmEventArgs fdt12xArgs = args as FrameRuntime.FoundFdt12xDtmEventArgs;
                    if (fdt12xArgs != null)
                    {
                        StopDtmDeviceTypeTimer();
                        StartDtmDeviceTypeTimer();
                        // The major version is stored as an invariant string, "1" here, matching
                        // the FdtVersion values the counter pass compares against.
                        args.UseForDTMCatalogue = UpdateCurrentDtmDeviceType(fdt12xArgs.ProgID, args.MajorFdtVersion.ToString(CultureInfo.InvariantCulture));
                        Logger.Debug(string.Format(CultureInfo.CurrentUICulture, Properties.Resources.DtmCatalogUpdateFoundDtm_, fdt12xArgs.ProgID));
                    }
                    else
                    {
                        Logger.Error(Properties.Resources.WrongArgumentTypeForFdt12x);
                    }

                    break;
                case 2:
                    FrameRuntime.FoundFdt2DtmEventArgs fdt2Args = args as FrameRuntime.FoundFdt2DtmEventArgs;
                    if (fdt2Args != null)
                    {
                        StopDtmDeviceTypeTimer();
                        StartDtmDeviceTypeTimer();
                        // "2" is stored as the FDT version, keyed by the manifest root path.
                        args.UseForDTMCatalogue = UpdateCurrentDtmDeviceType(fdt2Args.DtmManifest.DtmRootPath, args.MajorFdtVersion.ToString(CultureInfo.InvariantCulture));
                        Logger.Debug(string.Format(CultureInfo.CurrentUICulture, Properties.Resources.DtmCatalogUpdateFoundDtm_, fdt2Args.DtmManifest.DtmRootPath));
                    }
                    else
                    {
                        Logger.Error(Properties.Resources.WrongArgumentTypeForFdt2x);
                    }

                    break;
            }
        }

        protected virtual void EventsFoundDtmLoaded(object sender, FrameRuntime.FoundDtmLoadedEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            if (Logger.IsDebugEnabled || Logger.IsErrorEnabled)
            {
                switch (args.MajorFdtVersion)
                {
                    case 1:
                        FrameRuntime.FoundFdt12xDtmLoadedEventArgs fdt12xArgs = args as FrameRuntime.FoundFdt12xDtmLoadedEventArgs;
                        if (fdt12xArgs != null)
                        {
                            Logger.Debug(string.Format(CultureInfo.CurrentUICulture, Properties.Resources.DtmCatalogUpdateLoadedFoundDtm_, fdt12xArgs.ProgID));
                        }
                        else
                        {
                            Logger.Error(Properties.Resources.WrongArgumentTypeForFdt12x);
                        }

                        break;
                    case 2:
                        FrameRuntime.FoundFdt2DtmLoadedEventArgs fdt2Args = args as FrameRuntime.FoundFdt2DtmLoadedEventArgs;
                        if (fdt2Args != null)
                        {
                            Logger.Debug(string.Format(CultureInfo.CurrentUICulture, Properties.Resources.DtmCatalogUpdateLoadedFoundDtm_, fdt2Args.DtmManifest.DtmRootPath));
                        }
                        else
                        {
                            Logger.Error(Properties.Resources.WrongArgumentTypeForFdt2x);
                        }

                        break;
                }
            }
        }

        protected virtual void EventsProgress(object sender, FrameRuntime.ProgressEventArgs args)
        {
            WrapperFactory.Clear();
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            if (IsBusy)
            {
                progressEventReceiver.HandleProgressEvent(sender, args);
                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug(string.Format(CultureInfo.CurrentUICulture, Properties.Resources.ProgressLogginFormatPercentage_Text_Show_, args.Progress, args.Message, args.Show));
                }
            }
        }

        protected virtual void EventsUpdated(object sender, string resultMessage)
        {
            WrapperFactory.Clear();
            progressEventReceiver.SetComplete();
            Host.FdtDtmCatalogManager.RefreshFdt12XRegistrationInformation();
            StopDtmDeviceTypeTimer();
            UpdateCurrentDtmDeviceType(null, null);
            OnUpdateFinished(new AsyncOperationFinishedEventArgs(AsyncOperationStatus.Completed));
            dtmCatalogUpdated.Set();
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug(string.Format(CultureInfo.CurrentUICulture, Properties.Resources.DtmCatalogHasBeenUpdatedResultIs_, resultMessage));
            }

            StartUpdateDtmCatalogCounters();
        }

        protected void OnDtmCatalogCountersChanged()
        {
            EventHandler handler = DtmCatalogCountersChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if (runtimeFrameCatalog != null)
                    {
                        ((IDisposable)runtimeFrameCatalog).Dispose();
                        runtimeFrameCatalog.Events.DtmError -= EventsDtmError;
                        runtimeFrameCatalog.Events.FoundDtm -= EventsFoundDtm;
                        runtimeFrameCatalog.Events.FoundDtmLoaded -= EventsFoundDtmLoaded;
                        runtimeFrameCatalog.Events.Updated -= EventsUpdated;
                        runtimeFrameCatalog.Events.Progress -= EventsProgress;
                        runtimeFrameCatalog = null;
                    }
                }

                dtmCatalogUpdated.Dispose();
                progressEventReceiver.Dispose();
                StopDtmDeviceTypeTimer();
            }

            disposed = true;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Is OK here.")]
        private void DtmDeviceTypeTimerElapsed(object state)
        {
            StopDtmDeviceTypeTimer();
            if (string.IsNullOrEmpty(currentDtmDeviceType))
            {
                return;
            }

            lock (updateTimeSpanTableLock)
            {
                UpdateTimeSpanTableItem item = updateTimeSpanTable.Where(entry => entry.DtmDeviceType == currentDtmDeviceType).FirstOrDefault();
                if (item != null)
                {
                    // Copied first because StopUpdate closes out and clears currentDtmDeviceType
                    // before the log line below is written.
                    string timedOutDtmDeviceType = currentDtmDeviceType;
                    // MaxValue is kept through StopUpdate's close-out, which only writes elapsed
                    // time to spans below MaxValue. It is also at or above the one-minute
                    // threshold that UpdateCurrentDtmDeviceType uses to refuse a type.
                    item.UpdateTimeSpanAsTimeSpan = TimeSpan.MaxValue;
                    // Called while holding updateTimeSpanTableLock. Monitor locks are re-entrant,
                    // so the nested UpdateCurrentDtmDeviceType call on this thread takes the same
                    // lock without blocking.
                    StopUpdate();
                    if (Logger.IsErrorEnabled)
                    {
                        Logger.Error(string.Format(CultureInfo.CurrentUICulture, Properties.Resources.DisablingDtmDeviceType_FromDtmCatalogUpdateBecauseOfATimeout, timedOutDtmDeviceType));
                    }

                    Host.FdtDtmCatalogManager.WriteUpdateTimeSpanTable(updateTimeSpanTable);
                }
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Refactor later.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode", Justification = "Refactor later.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "OK here.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Ok here.")]
        private void InternalUpdateDtmCatalogCounters()
        {
            if (Logger.IsInfoEnabled)
            {
                Logger.Info(Properties.Resources.StartingDeterminationOfDtmCounters);
            }

            int removed = 0;
            int installed = 0;
            int upgraded = 0;
            int error = 0;
            int unsupported = 0;
            string assemblyName = Assembly.GetExecutingAssembly().FullName;

            try
            {
                ProgressProvider progressProvider = new ProgressProvider(new TranslatableString("CalculatingDtmCountersTitle", ResourceBaseName, assemblyName, new string[0]), this);
                ReadOnlyCollection<IDtmInfo> dtmInfos = QueryDtmInfos(string.Empty, string.Empty);
                using (ProgressItem progressItem = new ProgressItem(Host.ProgressHandler, progressProvider, new TranslatableString("CalculatingDtmCountersTitle", ResourceBaseName, assemblyName, new string[0]), 100))
                {
                    try
                    {
                        progressItem.SetText(new TranslatableString("CalculatingDtmCountersSearchingRegistry", ResourceBaseName, assemblyName, new string[0]));
                        progressItem.Percentage = 0;

                        ReadOnlyCollection<string> installedDtmProgIds = RegistryHelper.InstalledDtmProgIds;
                        ReadOnlyCollection<string> installedDtmRootPaths = InstalledFdt2RootPaths;
                        // One step per catalog DTM and per installed ProgID or root path, plus
                        // one. For example, 3 + 4 + 2 + 1 = 10 steps gives 10% after the first
                        // step and 90% after the last counted step. The extra step leaves room for
                        // SetComplete and avoids dividing by zero when every list is empty.
                        long totalSteps = dtmInfos.Count + installedDtmProgIds.Count + installedDtmRootPaths.Count + 1;
                        long currentStep = 0;
                        progressItem.Percentage = (int)Math.Round(100d / totalSteps * currentStep, 0);

                        // Marks table entries whose DTM is no longer installed as removed, by FDT
                        // version. Contains uses default string equality here, so case matters,
                        // unlike the case-insensitive lookups in the later passes.
                        foreach (UpdateTimeSpanTableItem item in updateTimeSpanTable)
                        {
                            if (item.FdtVersion == "1" && !installedDtmProgIds.Contains(item.DtmDeviceType))
                            {
                                lock (updateTimeSpanTableLock)
                                {
                                    // Counts a removal only if the entry previously carried the
                                    // error flag; entries without it are still marked removed
                                    // below.
                                    UpdateTimeSpanTableItem removedItem = updateTimeSpanTable.Where(entry => entry.DtmDeviceType == item.DtmDeviceType).FirstOrDefault();
                                    if (removedItem != null && removedItem.HasError)
                                    {
                                        removed++;
                                    }
                                }

                                // Flags are hasError, isNew, isUpdated, isRemoved; removal also
                                // resets the entry's span to zero.
                                UpdateCurrentDtmDeviceTypeError(item.DtmDeviceType, item.FdtVersion, false, false, false, true);
                            }

                            if (item.FdtVersion == "2" && !installedDtmRootPaths.Contains(item.DtmDeviceType))
                            {
                                lock (updateTimeSpanTableLock)
                                {
                                    UpdateTimeSpanTableItem removedItem = updateTimeSpanTable.Where(entry => entry.DtmDeviceType == item.DtmDeviceType).FirstOrDefault();
                                    if (removedItem != null && removedItem.HasError)
                                    {
                                        removed++;
                                    }
                                }

                                UpdateCurrentDtmDeviceTypeError(item.DtmDeviceType, item.FdtVersion, false, false, false, true);
                            }
                        }

                        // Each catalog DTM advances progress by one step. Major version 1 is
                        // checked against registry ProgIDs and 2 against manifest root paths; any
                        // other major version only increments unsupported.
                        foreach (IDtmInfo dtmInfo in dtmInfos)
                        {
                            try
                            {
                                currentStep++;
                                progressItem.Percentage = (int)Math.Round(100d / totalSteps * currentStep, 0);
                                progressItem.SetText(new TranslatableString("CalculatingDtmCountersCheckingForRemovedItems", ResourceBaseName, assemblyName, new string[0]));
                                switch (dtmInfo.FdtVersion.Major)
                                {
                                    case 1:
                                        if (!installedDtmProgIds.Contains(dtmInfo.ProgId))
                                        {
                                            if (Logger.IsDebugEnabled)
                                            {
                                                Logger.Debug(string.Format(CultureInfo.CurrentUICulture, Properties.Resources.ListOfProgIdsOfInstalledDtmsDoesNotContain_ExistingDtmRemoved, dtmInfo.ProgId));
                                            }

                                            UpdateCurrentDtmDeviceTypeError(dtmInfo.ProgId, dtmInfo.FdtVersion.Major.ToString(CultureInfo.InvariantCulture), false, false, false, true);
                                            removed++;
                                        }

                                        break;
                                    case 2:
                                        if (!installedDtmRootPaths.Contains(dtmInfo.DtmRootPath))
                                        {
                                            if (Logger.IsDebugEnabled)
                                            {
                                                Logger.Debug(string.Format(CultureInfo.CurrentUICulture, Properties.Resources.ListOfProgIdsOfInstalledDtmsDoesNotContain_ExistingDtmRemoved, dtmInfo.DtmRootPath));
                                            }

                                            UpdateCurrentDtmDeviceTypeError(dtmInfo.DtmRootPath, dtmInfo.FdtVersion.Major.ToString(CultureInfo.InvariantCulture), false, false, false, true);
                                            removed++;
                                        }

                                        break;
                                    default:
                                        unsupported++;
                                        break;
                                }
                            }
                            catch (Exception exception)
                            {
                                if (Logger.IsErrorEnabled)
                                {
                                    // The error is recorded under the ProgId key even for FDT2
                                    // DTMs. If that ProgId is null or empty, the table is left
                                    // unchanged, but the error is still counted.
                                    Logger.Error(string.Format(CultureInfo.CurrentUICulture, Properties.Resources.ErrorDuringCheckOfDtm_, dtmInfo.ProgId), exception);
                                }

                                UpdateCurrentDtmDeviceTypeError(dtmInfo.ProgId, dtmInfo.FdtVersion.Major.ToString(CultureInfo.InvariantCulture), true, false, false, false);
                                error++;
                            }
                        }

                        // Installed FDT 1.x DTMs. A ProgID missing from the catalog counts as new,
                        // unless the FDT 1.2 registration information already lists it, in which
                        // case it counts as an error. A ProgID in the catalog counts as upgraded
                        // when its registry date is newer than the catalog file.
                        foreach (string installedDtmProgId in installedDtmProgIds)
                        {
                            try
                            {
                                currentStep++;
                                progressItem.Percentage = (int)Math.Round(100d / totalSteps * currentStep, 0);
                                progressItem.SetText(new TranslatableString("CalculatingDtmCountersCheckingForNewItems", ResourceBaseName, assemblyName, new string[0]));

                                string progId = installedDtmProgId;
                                // ProgIDs are matched ignoring case; the first catalog DTM that
                                // matches is used.
                                IDtmInfo dtmInfo = dtmInfos.Where(dtmInfoItem => string.Compare(dtmInfoItem.ProgId, progId, StringComparison.OrdinalIgnoreCase) == 0).FirstOrDefault();
                                if (dtmInfo == null)
                                {
                                    FdtDtm12XRegistrationInformationItem registrationItem = Host.FdtDtmCatalogManager.FdtDtm12XRegistrationInformation.Items
                                        .Where(registrationEntry => string.Compare(registrationEntry.ProgId, progId, StringComparison.OrdinalIgnoreCase) == 0)
                                        .FirstOrDefault();
                                    if (registrationItem == null)
                                    {
                                        if (Logger.IsDebugEnabled)
                                        {
                                            Logger.Debug(string.Format(CultureInfo.CurrentUICulture, Properties.Resources.TheCurrentDtmCatalogDoesNotContain_NewDtmInstalled, installedDtmProgId));
                                        }

                                        UpdateCurrentDtmDeviceTypeError(installedDtmProgId, "1", false, true, false, false);
                                        installed++;
                                    }
                                    else
                                    {
                                        if (Logger.IsDebugEnabled)
                                        {
                                            Logger.Debug(string.Format(CultureInfo.CurrentUICulture, Properties.Resources.TheCurrentDtmHasAlsoBeenMissingAfterTheLastDtmCatalogUpdate_DtmWithError, installedDtmProgId));
                                        }

                                        UpdateCurrentDtmDeviceTypeError(installedDtmProgId, "1", true, false, false, false);
                                        error++;
                                    }
                                }
                                else
                                {
                                    DateTime? registrationDate = RegistryHelper.GetRegistrationDate(dtmInfo.ProgId);
                                    // A lifted comparison on DateTime?: a missing registration
                                    // date compares as false, so the DTM is treated as unchanged
                                    // and its flags are cleared.
                                    if (registrationDate > LastWriteTime)
                                    {
                                        if (Logger.IsDebugEnabled)
                                        {
                                            Logger.Debug(string.Format(CultureInfo.CurrentUICulture, Properties.Resources.TheRegistrationDateForDtm_IsNewerThanTheOneInTheDtmCatalogDtmWasUpgraded, installedDtmProgId));
                                        }

                                        UpdateCurrentDtmDeviceTypeError(installedDtmProgId, "1", false, false, true, false);
                                        upgraded++;
                                    }
                                    else
                                    {
                                        UpdateCurrentDtmDeviceTypeError(installedDtmProgId, "1", false, false, false, false);
                                    }
                                }
                            }
                            catch (Exception exception)
                            {
                                if (Logger.IsErrorEnabled)
                                {
                                    Logger.Error(string.Format(CultureInfo.CurrentUICulture, Properties.Resources.ErrorDuringCheckOfDtm_, installedDtmProgId), exception);
                                }

                                UpdateCurrentDtmDeviceTypeError(installedDtmProgId, "1", true, false, false, false);
                                error++;
                            }
                        }

                        // Installed FDT2 DTMs, handled the same way. The registration lookup
                        // compares ProgIds with the root path, and the upgrade date comes from the
                        // manifest file's write time through GetFdt2RegistrationDate.
                        foreach (string installedDtmRootPath in installedDtmRootPaths)
                        {
                            string dtmRootPath = installedDtmRootPath;
                            try
                            {
                                currentStep++;
                                progressItem.Percentage = (int)Math.Round(100d / totalSteps * currentStep, 0);
                                progressItem.SetText(new TranslatableString("CalculatingDtmCountersCheckingForNewItems", ResourceBaseName, assemblyName, new string[0]));

                                IDtmInfo dtmInfo = dtmInfos.Where(dtmInfoItem => string.Compare(dtmInfoItem.DtmRootPath, dtmRootPath, StringComparison.OrdinalIgnoreCase) == 0).FirstOrDefault();
                                if (dtmInfo == null)
                                {
                                    FdtDtm12XRegistrationInformationItem registrationItem = Host.FdtDtmCatalogManager.FdtDtm12XRegistrationInformation.Items
                                        .Where(registrationEntry => string.Compare(registrationEntry.ProgId, dtmRootPath, StringComparison.OrdinalIgnoreCase) == 0)
                                        .FirstOrDefault();
                                    if (registrationItem == null)
                                    {
                                        if (Logger.IsDebugEnabled)
                                        {
                                            Logger.Debug(string.Format(CultureInfo.CurrentUICulture, Properties.Resources.TheCurrentDtmCatalogDoesNotContain_NewDtmInstalled, dtmRootPath));
                                        }

                                        UpdateCurrentDtmDeviceTypeError(dtmRootPath, "2", false, true, false, false);
                                        installed++;
                                    }
                                    else
                                    {
                                        if (Logger.IsDebugEnabled)
                                        {
                                            Logger.Debug(string.Format(CultureInfo.CurrentUICulture, Properties.Resources.TheCurrentDtmHasAlsoBeenMissingAfterTheLastDtmCatalogUpdate_DtmWithError, dtmRootPath));
                                        }

                                        UpdateCurrentDtmDeviceTypeError(dtmRootPath, "2", true, false, false, false);
                                        error++;
                                    }
                                }
                                else
                                {
                                    DateTime? registrationDate = GetFdt2RegistrationDate(dtmInfo.DtmRootPath);
                                    if (registrationDate > LastWriteTime)
                                    {
                                        if (Logger.IsDebugEnabled)
                                        {
                                            Logger.Debug(string.Format(CultureInfo.CurrentUICulture, Properties.Resources.TheRegistrationDateForDtm_IsNewerThanTheOneInTheDtmCatalogDtmWasUpgraded, dtmRootPath));
                                        }

                                        UpdateCurrentDtmDeviceTypeError(dtmRootPath, "2", false, false, true, false);
                                        upgraded++;
                                    }
                                    else
                                    {
                                        UpdateCurrentDtmDeviceTypeError(dtmRootPath, "2", false, false, false, false);
                                    }
                                }
                            }
                            catch (Exception exception)
                            {
                                if (Logger.IsErrorEnabled)
                                {
                                    Logger.Error(string.Format(CultureInfo.CurrentUICulture, Properties.Resources.ErrorDuringCheckOfDtm_, dtmRootPath), exception);
                                }

                                UpdateCurrentDtmDeviceTypeError(dtmRootPath, "2", true, false, false, false);
                                error++;
                            }
                        }
                    }
                    finally
                    {
                        // Completes the progress item even if a pass throws, before the outer
                        // catch logs the failure.
                        progressItem.SetComplete();
                    }
                }

                // Reached only when every pass finished; a failure above skips these assignments
                // and the second changed notification.
                DtmCatalogCounters.Removed = removed;
                DtmCatalogCounters.Installed = installed;
                DtmCatalogCounters.Upgraded = upgraded;
                DtmCatalogCounters.Error = error;
                DtmCatalogCounters.Unsupported = unsupported;
                OnDtmCatalogCountersChanged();
            }
            catch (Exception exception)
            {
                if (Logger.IsErrorEnabled)
                {
                    Logger.Error(Properties.Resources.AnErrorOccurredDuringDeterminationOfDtmCounters, exception);
                }
            }

            if (Logger.IsInfoEnabled)
            {
                Logger.Info(Properties.Resources.DeterminationOfDtmCountersIsComplete);
            }
        }

        private void OnUpdateFinished(AsyncOperationFinishedEventArgs args)
        {
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug(string.Format(CultureInfo.CurrentUICulture, Properties.Resources.DtmCatalogUpdateHasBeenFinishedStatus_, args.Status));
            }

            IsBusy = false;
            EventHandler<AsyncOperationFinishedEventArgs> handler = UpdateFinished;
            if (handler != null)
            {
                handler(null, args);
            }
        }

        private void StartDtmDeviceTypeTimer()
        {
            lock (timerLock)
            {
                int timeout = Host.FdtDtmCatalogManager.DtmDeviceTypeTimeout;
                if (timeout != 0)
                {
                    timer = new Timer(DtmDeviceTypeTimerElapsed, this, timeout, timeout);
                }
            }
        }

        private void StopDtmDeviceTypeTimer()
        {
            lock (timerLock)
            {
                if (timer != null)
                {
                    timer.Dispose();
                    timer = null;
                }
            }
        }

        private bool UpdateCurrentDtmDeviceType(string dtmDeviceType, string fdtVersion)
        {
            lock (updateTimeSpanTableLock)
            {
                if (!string.IsNullOrEmpty(dtmDeviceType))
                {
                    // Strips one trailing dot-and-digits segment so versioned keys share an entry.
                    // For example, "A.B.3" becomes "A.B" and "A.B.1.2" becomes "A.B.1", because
                    // the greedy group gives up only the last segment.
                    dtmDeviceType = Regex.Replace(dtmDeviceType, @"^(.*)\.\d+$", "$1");
                    string deviceType = dtmDeviceType;
                    UpdateTimeSpanTableItem item = updateTimeSpanTable.Where(entry => entry.DtmDeviceType == deviceType).FirstOrDefault();
                    if (item != null)
                    {
                        item.FdtVersion = fdtVersion;
                        // TimeSpan.MaxValue from the watchdog, or MaxValue minus one second left
                        // by a scan that was never closed out, both fall within this one-minute
                        // band, so the DTM is refused.
                        if (item.UpdateTimeSpanAsTimeSpan >= TimeSpan.MaxValue - TimeSpan.FromMinutes(1d))
                        {
                            return false;
                        }

                        // A zero span on an entry not marked removed is changed to MaxValue minus
                        // one second. Normal close-out overwrites that with the elapsed time; if
                        // this scan is never closed out, the next update refuses the type. Any
                        // other span is reset to zero for this attempt.
                        if (item.UpdateTimeSpanAsTimeSpan == TimeSpan.FromSeconds(0d) && !item.IsRemoved)
                        {
                            item.UpdateTimeSpanAsTimeSpan = TimeSpan.MaxValue - TimeSpan.FromSeconds(1d);
                        }
                        else
                        {
                            item.UpdateTimeSpanAsTimeSpan = TimeSpan.FromSeconds(0d);
                        }
                    }
                    else
                    {
                        // Unknown types start with a zero span and receive their real scan time
                        // when the next DTM is found or the update ends.
                        updateTimeSpanTable.Add(new UpdateTimeSpanTableItem(dtmDeviceType, fdtVersion, TimeSpan.FromSeconds(0d)));
                    }
                }

                if (!string.IsNullOrEmpty(currentDtmDeviceType))
                {
                    UpdateTimeSpanTableItem currentItem = updateTimeSpanTable.Where(entry => entry.DtmDeviceType == currentDtmDeviceType).FirstOrDefault();
                    if (currentItem != null)
                    {
                        // Spans at MaxValue, set by the watchdog, are kept. For example, a type
                        // found at 10:00:00 and closed out at 10:00:04 stores four seconds.
                        if (currentItem.UpdateTimeSpanAsTimeSpan < TimeSpan.MaxValue)
                        {
                            currentItem.UpdateTimeSpanAsTimeSpan = DateTime.Now - currentDtmDeviceTypeFoundAt;
                        }

                        currentDtmDeviceType = null;
                        currentDtmDeviceTypeFoundAt = DateTime.MinValue;
                    }
                }

                // Persists the table on every call, including calls that only close out the
                // current type.
                Host.FdtDtmCatalogManager.WriteUpdateTimeSpanTable(updateTimeSpanTable);
                // Set after the close-out above, so the previous value is still available there;
                // the start time is set only for a non-empty key.
                currentDtmDeviceType = dtmDeviceType;
                if (!string.IsNullOrEmpty(dtmDeviceType))
                {
                    currentDtmDeviceTypeFoundAt = DateTime.Now;
                }
            }

            return true;
        }

        private void UpdateCurrentDtmDeviceTypeError(string dtmDeviceType, string fdtVersion, bool hasError, bool isNew, bool isUpdated, bool isRemoved)
        {
            // Null or empty keys are ignored, so DTMs without a ProgId or root path leave the
            // table unchanged.
            if (string.IsNullOrEmpty(dtmDeviceType))
            {
                return;
            }

            lock (updateTimeSpanTableLock)
            {
                UpdateTimeSpanTableItem item = updateTimeSpanTable.Where(entry => entry.DtmDeviceType == dtmDeviceType).FirstOrDefault();
                if (item != null)
                {
                    item.HasError = hasError;
                    item.IsNew = isNew;
                    item.IsUpdated = isUpdated;
                    item.IsRemoved = isRemoved;
                    if (isRemoved)
                    {
                        item.UpdateTimeSpanAsTimeSpan = TimeSpan.FromSeconds(0d);
                    }
                }
                else
                {
                    UpdateTimeSpanTableItem newItem = new UpdateTimeSpanTableItem(dtmDeviceType, fdtVersion, TimeSpan.FromSeconds(0d));
                    newItem.HasError = hasError;
                    newItem.IsNew = isNew;
                    newItem.IsUpdated = isUpdated;
                    newItem.IsRemoved = isRemoved;
                    updateTimeSpanTable.Add(newItem);
                }

                // The whole table is written after every single change, so a counter pass writes
                // it once for each DTM it checks.
                Host.FdtDtmCatalogManager.WriteUpdateTimeSpanTable(updateTimeSpanTable);
            }
        }
    }
}
