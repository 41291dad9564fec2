/*
 * Stores and reloads a DTM catalog on disk under a per-host configuration directory, using three
 * stores: a zip archive holding the catalog XML and a serialized registration list, a second zip
 * archive holding an update time span table, and an icons folder with one subfolder per type GUID.
 * The directory is resolved lazily by EnsureDtmCatalogLocationIsSet, or assigned through
 * DtmCatalogDirectoryInfo; either way RefreshProperties derives the archive and icon paths and
 * creates empty archives where none exist. Each public load or save first resolves the location
 * and then creates missing directories before touching files. The two archive rewrites are
 * serialized on one lock, while reads take no lock. Most failures are logged at debug level and
 * rethrown as FdtException; ReadUpdateTimeSpanTable and RefreshFdt12XRegistrationInformation
 * swallow errors instead.
 */
namespace LANLAVAN.BRAMENO.Fdt.DefaultHost
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml.Serialization;
    using Configuration;
    using DefaultWrapper;
    using Exception;
    using Exceptions;
    using FileHandling;
    using Registry;
    using log4net;
    using Ionic.Zip;
    using OEMFDTContainer.Runtime.Callbacks;

    /// <summary>
    ///   FdtDtmCatalogManager class.
    /// </summary>
    [System.CLSCompliant(false)]
    public class FdtDtmCatalogManager : IFdtDtmCatalogManager
    {
        #region Constants

        /// <summary>
        /// Name of the catalog archive inside the catalog directory; the archive holds the two
        /// entries named by the next two constants.
        /// </summary>
        private const string DtmCatalogFileName = @"DtmCatalog.zip";
        private const string DtmCatalogXmlName = @"DtmCatalog.xml";
        private const string Fdt12XRegistrationInformationXmlName = @"Fdt12XRegInfo.xml";
        /// <summary>
        /// Together with RelativeFdtPath this forms the relative segments FDT then DtmCatalog that
        /// EnsureDtmCatalogLocationIsSet passes to GetConfigurationPath.
        /// </summary>
        private const string RelativeDtmCatalogPath = @"DtmCatalog";
        private const string RelativeFdtPath = @"FDT";
        /// <summary>
        /// Icons live below this folder as Icons/&lt;type GUID&gt;/&lt;icon id&gt;.ico;
        /// SaveCatalogIcon writes that layout and LoadCatalogIcon parses it back.
        /// </summary>
        private const string RelativeIconsPath = @"Icons";
        /// <summary>
        /// Separate archive for the update time span table, so rewriting the table never touches
        /// the catalog archive.
        /// </summary>
        private const string UpdateTimeSpanTableFileName = @"UpdateTimeSpanTable.zip";
        private const string UpdateTimeSpanTableXmlName = @"UpdateTimeSpanTable.xml";

        #endregion Constants

        #region Fields

        /// <summary>
        /// Every message below is formatted only after checking the level, so disabled logging
        /// costs no resource lookups.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Serializes the delete-then-rewrite sequences in SaveDtmCatalogData and
        /// WriteUpdateTimeSpanTable; both archives share this one lock, and the load methods do not
        /// take it.
        /// </summary>
        private readonly object dtmCatalogContentLock = new object();
        /// <summary>
        /// Guards lazy resolution of the catalog directory and the directory creation in
        /// EnsureDirectoriesArePresent, so two threads cannot both resolve and refresh the paths.
        /// </summary>
        private readonly object dtmCatalogLocationLock = new object();
        private readonly IFdtContainerHost host;

        /// <summary>
        /// Null means not yet resolved; EnsureDtmCatalogLocationIsSet checks this field directly,
        /// not the property, to decide whether to look up the default location.
        /// </summary>
        private DirectoryInfo dtmCatalogDirectoryInfo;
        private FileInfo dtmCatalogFileInfo;
        /// <summary>
        /// Also used as the monitor object in RefreshFdt12XRegistrationInformation and
        /// SaveDtmCatalogData; the private property setter assigns a new list rather than refilling
        /// this one.
        /// </summary>
        private List<FdtDtm12XRegistrationInformationItem> fdtDtm12XRegistrationInformation = new List<FdtDtm12XRegistrationInformationItem>();
        private FileInfo updateTimeSpanTableFileInfo;

        #endregion Fields

        #region Constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref = "FdtDtmCatalogManager" /> class.
        /// </summary>
        /// <param name = "host">Host container</param>
        public FdtDtmCatalogManager(IFdtContainerHost host)
        {
            // Default value applied before any caller sets the property; nothing in this class
            // reads it.
            this.DtmDeviceTypeTimeout = 300000;
            this.host = host;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        ///   Gets or sets the DTM catalog directory info.
        /// </summary>
        /// <value>The DTM catalog directory info.</value>
        public DirectoryInfo DtmCatalogDirectoryInfo
        {
            get
            {
                // Reading the property triggers lazy resolution, so a caller that never set a
                // location still gets the configured default directory.
                this.EnsureDtmCatalogLocationIsSet();
                return this.dtmCatalogDirectoryInfo;
            }

            set
            {
                // Assigning null is allowed: RefreshProperties then nulls the derived paths, and
                // the next read of any location property falls back to the default directory
                // through EnsureDtmCatalogLocationIsSet.
                this.dtmCatalogDirectoryInfo = value;

                if (Logger.IsDebugEnabled && this.dtmCatalogDirectoryInfo != null)
                {
                    var message = string.Format(
                        CultureInfo.CurrentUICulture,
                        Properties.Resources.SettingDtmCatalogLocationTo_,
                        this.dtmCatalogDirectoryInfo.FullName);
                    Logger.Debug(message);
                }

                // Derives the archive, icons and table paths from the new directory, creating
                // empty archives there if they are missing, so a new location is usable at once.
                this.RefreshProperties();
            }
        }

        /// <summary>
        ///   Gets or sets the DTM catalog file info.
        /// </summary>
        /// <value>The DTM catalog file info.</value>
        public FileInfo DtmCatalogFileInfo
        {
            get
            {
                // Same lazy resolution as DtmCatalogDirectoryInfo; the backing field is only
                // assigned by RefreshDtmCatalogFileInfo.
                this.EnsureDtmCatalogLocationIsSet();
                return this.dtmCatalogFileInfo;
            }

            private set
            {
                this.dtmCatalogFileInfo = value;
            }
        }

        /// <summary>
        ///   Gets or sets the DTM device type timeout.
        /// </summary>
        /// <value>The DTM device type timeout.</value>
        public int DtmDeviceTypeTimeout { get; set; }

        /// <summary>
        /// Gets or sets the FDT DTM 12X registration information.
        /// </summary>
        /// <value>The FDT DTM 12X registration information.</value>
        public FdtDtm12XRegistrationInformation FdtDtm12XRegistrationInformation
        {
            get
            {
                // A new wrapper is built around the current list on every read, so callers never
                // receive the field itself.
                return new FdtDtm12XRegistrationInformation(this.fdtDtm12XRegistrationInformation);
            }

            private set
            {
                // Copies the incoming Items into a fresh list, so later changes to the
                // deserialized object's collection do not reach this field.
                this.fdtDtm12XRegistrationInformation = new List<FdtDtm12XRegistrationInformationItem>(value.Items);
            }
        }

        /// <summary>
        ///   Gets the container.
        /// </summary>
        /// <value>The container.</value>
        public IFdtContainerHost Host
        {
            get
            {
                return this.host;
            }
        }

        /// <summary>
        ///   Gets or sets the icons path directory info.
        /// </summary>
        /// <value>The icons path directory info.</value>
        public DirectoryInfo IconsPathDirectoryInfo { get; private set; }

        /// <summary>
        ///   Gets the last writetime of the DTM catalog.
        /// </summary>
        /// <value>
        ///   The last writetime of the DTM catalog.
        /// </value>
        public DateTime LastWriteTime
        {
            get
            {
                // FileInfo caches file state from when it was created or last refreshed, so
                // Refresh is needed to report the time of the latest save.
                this.DtmCatalogFileInfo.Refresh();
                return this.DtmCatalogFileInfo.LastWriteTime;
            }
        }

        /// <summary>
        ///   Gets or sets a value indicating whether [reload update time span table].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [reload update time span table]; otherwise, <c>false</c>.
        /// </value>
        /// <returns>true, if the update time span table should be reloaded</returns>
        public bool ReloadUpdateTimeSpanTable { get; set; }

        ///<summary>
        ///  Gets the size of DTM catalog.
        ///</summary>
        ///<value>The size of DTM catalog.</value>
        public long Size
        {
            get
            {
                this.DtmCatalogFileInfo.Refresh();
                // Refreshed for the same reason as LastWriteTime; FileInfo.Length throws
                // FileNotFoundException if the archive has been removed since.
                return this.DtmCatalogFileInfo.Length;
            }
        }

        /// <summary>
        ///   Gets or sets the update time span table file info.
        /// </summary>
        /// <value>The update time span table file info.</value>
        public FileInfo UpdateTimeSpanTableFileInfo
        {
            get
            {
                this.EnsureDtmCatalogLocationIsSet();
                // Lazy resolution as for the other location properties, so the table path is
                // derived before first use.
                return this.updateTimeSpanTableFileInfo;
            }

            private set
            {
                this.updateTimeSpanTableFileInfo = value;
            }
        }

        #endregion Properties

        #region Public Members

        /// <summary>
        ///   Clear all icons stored in FDT2 icons path.
        /// </summary>
        public virtual void ClearAllIcons()
        {
            try
            {
                // Location must be resolved first, because EnsureDirectoriesArePresent only
                // creates directories whose paths are already derived.
                this.EnsureDtmCatalogLocationIsSet();
                this.EnsureDirectoriesArePresent();

                // Covers an icons directory that still reports missing after the ensure step;
                // there is nothing to delete.
                if (!this.IconsPathDirectoryInfo.Exists)
                {
                    return;
                }

                // The search is recursive, so icons in every type GUID subfolder are deleted,
                // while the subfolders themselves remain.
                var files = this.IconsPathDirectoryInfo.GetFiles("*", SearchOption.AllDirectories);

                if (Logger.IsDebugEnabled)
                {
                    var message = string.Format(
                        CultureInfo.CurrentUICulture,
                        Properties.Resources.Deleting_IconsInFdt2IconsPath_,
                        files.Length,
                        this.IconsPathDirectoryInfo.FullName);
                    Logger.Debug(message);
                }

                foreach (var file in files)
                {
                    file.Delete();
                }
            }
            catch (System.Exception ex)
            {
                // Wraps any I/O failure, including one partway through the loop, so some icons may
                // already be deleted when the caller sees the exception.
                var message = string.Format(
                    CultureInfo.CurrentUICulture,
                    Properties.Resources.DeletingIconsFailedPath_,
                    this.IconsPathDirectoryInfo.FullName);

                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug(message, ex);
                }

                throw new FdtException(message, ex);
            }
        }

        /// <summary>
        ///   Loads the DTM catalog data.
        /// </summary>
        /// <returns>DTM catalog content as string.</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "OK here.")]
        public virtual string LoadDtmCatalogData()
        {
            try
            {
                this.EnsureDtmCatalogLocationIsSet();
                this.EnsureDirectoriesArePresent();

                // RefreshDtmCatalogFileInfo creates an empty archive when none exists, so this is
                // normally true; an empty archive has no entries and falls through to the error
                // log and empty result below.
                if (this.DtmCatalogFileInfo.Exists)
                {
                    if (Logger.IsDebugEnabled)
                    {
                        var message = string.Format(CultureInfo.CurrentUICulture, Properties.Resources.LoadingDtmCatalogFrom_, this.DtmCatalogFileInfo.FullName);
                        Logger.Debug(message);
                    }

                    using (var zf = new ZipFile(this.DtmCatalogFileInfo.FullName))
                    {
                        // The registration entry is read first and replaces the registration list
                        // even when the catalog XML entry is absent.
                        if (zf.ContainsEntry(Fdt12XRegistrationInformationXmlName))
                        {
                            // The entry is extracted into memory and rewound so XmlSerializer
                            // reads from the start of the buffer.
                            var newEntry = zf[Fdt12XRegistrationInformationXmlName];
                            using (var stream = new MemoryStream())
                            {
                                newEntry.Extract(stream);
                                stream.Seek(0, SeekOrigin.Begin);
                                var serializer = new XmlSerializer(typeof(FdtDtm12XRegistrationInformation));
                                this.FdtDtm12XRegistrationInformation = (FdtDtm12XRegistrationInformation)serializer.Deserialize(stream);
                            }
                        }

                        if (zf.ContainsEntry(DtmCatalogXmlName))
                        {
                            var newEntry = zf[DtmCatalogXmlName];
                            // Not wrapped in using because the StreamReader below takes ownership
                            // and disposes it; the catch only disposes the buffer if extraction
                            // fails before the reader exists.
                            var stream = new MemoryStream();
                            try
                            {
                                newEntry.Extract(stream);
                                stream.Seek(0, SeekOrigin.Begin);
                            }
                            catch (System.Exception)
                            {
                                stream.Dispose();
                                throw;
                            }

                            // UTF-8 matches the encoding SaveDtmCatalogData uses when it adds this
                            // entry, so the saved text round-trips unchanged.
                            using (var streamReader = new StreamReader(stream, Encoding.UTF8))
                            {
                                var content = streamReader.ReadToEnd();
                                return content;
                            }
                        }
                    }
                }

                // Reached both when the archive is missing and when it exists without a catalog
                // XML entry.
                if (Logger.IsErrorEnabled)
                {
                    var message = string.Format(
                        CultureInfo.CurrentUICulture,
                        Properties.Resources.LoadingDtmCatalogFailedFileAtLocation_DoesNotExist,
                        this.DtmCatalogFileInfo.FullName);
                    Logger.Error(message);
                }

                // Callers receive an empty string rather than an exception when there is no stored
                // catalog.
                return string.Empty;
            }
            catch (System.Exception ex)
            {
                var message = string.Format(
                    CultureInfo.CurrentUICulture,
                    Properties.Resources.LoadingDtmCatalogFailedPath_,
                    this.DtmCatalogFileInfo.FullName);

                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug(message, ex);
                }

                // Unlike the other methods, this one also shows a warning dialog through the host
                // UI before rethrowing, so the user learns of the failure even if the caller
                // swallows the exception.
                var message2 = ExceptionHelper.BuildExceptionMessage(message, ex);
                this.Host.UserInterface.DisplayMessage(message2, Properties.Resources.DtmCatalogUpdateTitle, LANLAVAN.BRAMENO.UI.MessageButton.Ok, LANLAVAN.BRAMENO.UI.MessageType.Warning, LANLAVAN.BRAMENO.UI.DefaultMessageButton.Button1);

                throw new FdtException(message, ex);
            }
        }

        /// <summary>
        ///   Loads the icons.
        /// </summary>
        /// <returns>A collection of DTM icons.</returns>
        public virtual ReadOnlyCollection<DTMCatalogIcon> LoadIcons()
        {
            try
            {
                this.EnsureDtmCatalogLocationIsSet();
                this.EnsureDirectoriesArePresent();

                // Stays empty when the icons directory is missing, so callers get an empty
                // collection rather than null.
                var icons = new List<DTMCatalogIcon>();

                if (this.IconsPathDirectoryInfo.Exists)
                {
                    var iconFiles = this.IconsPathDirectoryInfo.GetFiles("*", SearchOption.AllDirectories);

                    if (Logger.IsDebugEnabled)
                    {
                        var message = string.Format(
                            CultureInfo.CurrentUICulture,
                            Properties.Resources.Loading_Fdt2IconsFromIconsPathAtLocation_,
                            iconFiles.Length,
                            this.IconsPathDirectoryInfo.FullName);
                        Logger.Debug(message);
                    }

                    // Every file is converted eagerly through LoadCatalogIcon; a single malformed
                    // file throws and aborts the whole load, because the outer catch rewraps that
                    // exception.
                    icons.AddRange(from iconFile in iconFiles
                        select LoadCatalogIcon(iconFile));
                }
                else
                {
                    if (Logger.IsErrorEnabled)
                    {
                        var message = string.Format(
                            CultureInfo.CurrentUICulture,
                            Properties.Resources.LoadingFdt2IconsFromIconsPathFailedIconsPathAtLocation_DoesNotExist,
                            this.IconsPathDirectoryInfo.FullName);
                        Logger.Error(message);
                    }
                }

                // Wrapped read-only so callers cannot add to the list that was built here.
                return new ReadOnlyCollection<DTMCatalogIcon>(icons);
            }
            catch (System.Exception ex)
            {
                var message = string.Format(
                    CultureInfo.CurrentUICulture,
                    Properties.Resources.LoadingFdt2IconsFromIconsPathFailedPath_,
                    this.IconsPathDirectoryInfo.FullName);

                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug(message, ex);
                }

                throw new FdtException(message, ex);
            }
        }

        /// <summary>
        /// Checks, if the DTM catalog file can be opened and is not locked by another process.
        /// </summary>
        /// <param name="fileMode">The file mode.</param>
        /// <param name="fileAccess">The file access.</param>
        public void OpenFileCheck(FileMode fileMode, FileAccess fileAccess)
        {
            // Opening and immediately disposing the stream only probes whether the requested mode
            // and access succeed; whatever FileHandler.OpenFile throws reaches the caller
            // unwrapped, since there is no catch here.
            var fileStream = FileHandler.OpenFile(this.DtmCatalogFileInfo.FullName, fileMode, fileAccess);
            fileStream.Dispose();
        }

        /// <summary>
        /// Loads the update time span table.
        /// </summary>
        /// <param name="updateTimeSpanTable">The update time span table.</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "OK here")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "OK here.")]
        public void ReadUpdateTimeSpanTable(List<UpdateTimeSpanTableItem> updateTimeSpanTable)
        {
            // Checked before the try block, so this exception reaches the caller instead of being
            // swallowed below.
            if (updateTimeSpanTable == null)
            {
                throw new ArgumentNullException("updateTimeSpanTable");
            }

            try
            {
                this.EnsureDtmCatalogLocationIsSet();
                this.EnsureDirectoriesArePresent();

                // Cleared first so the caller's list ends up holding only what the file contains.
                updateTimeSpanTable.Clear();

                // An archive created empty by RefreshUpdateTimeSpanTableFileInfo lacks the XML
                // entry, which leaves the list empty.
                if (this.UpdateTimeSpanTableFileInfo.Exists)
                {
                    using (var zf = new ZipFile(this.UpdateTimeSpanTableFileInfo.FullName))
                    {
                        if (zf.ContainsEntry(UpdateTimeSpanTableXmlName))
                        {
                            var newEntry = zf[UpdateTimeSpanTableXmlName];
                            using (var stream = new MemoryStream())
                            {
                                newEntry.Extract(stream);
                                stream.Seek(0, SeekOrigin.Begin);
                                var serializer = new XmlSerializer(typeof(UpdateTimeSpanTable));
                                var table = (UpdateTimeSpanTable)serializer.Deserialize(stream);

                                foreach (var item in table.Items)
                                {
                                    // The stored span is text parsed with the invariant culture;
                                    // for example "01:30:00" becomes one hour thirty minutes, and
                                    // a malformed value throws into the catch below.
                                    var tableItem = new UpdateTimeSpanTableItem(item.DtmDeviceType, item.FdtVersion, TimeSpan.Parse(item.UpdateTimeSpan, CultureInfo.InvariantCulture));
                                    // The flags are copied one by one because the constructor only
                                    // takes device type, FDT version and span.
                                    tableItem.HasError = item.HasError;
                                    tableItem.IsNew = item.IsNew;
                                    tableItem.IsUpdated = item.IsUpdated;
                                    tableItem.IsRemoved = item.IsRemoved;

                                    updateTimeSpanTable.Add(tableItem);
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                // Any failure leaves the list empty rather than partially filled, and nothing is
                // logged.
                updateTimeSpanTable.Clear();
            }
        }

        /// <summary>
        ///   Refreshes the FDT 1.2x registration information.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "OK here.")]
        public void RefreshFdt12XRegistrationInformation()
        {
            try
            {
                lock (this.fdtDtm12XRegistrationInformation)
                {
                    // The list is rebuilt from scratch on every call, so entries no longer
                    // reported disappear.
                    this.fdtDtm12XRegistrationInformation.Clear();

                    var regInfo = RegistryHelper.InstalledDtmProgIds;
                    foreach (var progId in regInfo)
                    {
                        // Each item is added before its date lookup, so it stays in the list even
                        // if that lookup fails.
                        var dtmItem = new FdtDtm12XRegistrationInformationItem(progId);
                        this.fdtDtm12XRegistrationInformation.Add(dtmItem);

                        try
                        {
                            // A failed date lookup is ignored, leaving that item without a
                            // registration date.
                            dtmItem.RegistrationDate = RegistryHelper.GetRegistrationDate(progId);
                        }
                        catch (System.Exception)
                        {
                        }
                    }

                    // FDT2 root paths go into the same list as the prog ids, so one list mixes
                    // both kinds of key.
                    var fdt2RootPathes = DtmCatalog.InstalledFdt2RootPaths;
                    foreach (var fdt2RootPath in fdt2RootPathes)
                    {
                        var dtmItem = new FdtDtm12XRegistrationInformationItem(fdt2RootPath);
                        this.fdtDtm12XRegistrationInformation.Add(dtmItem);

                        try
                        {
                            dtmItem.RegistrationDate = DtmCatalog.GetFdt2RegistrationDate(fdt2RootPath);
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Failures are only logged at debug level, and the list may be left partially
                // rebuilt.
                if (Logger.IsDebugEnabled)
                {
                    var message = Properties.Resources.ErrorDuringDeterminationOfInstalledFdt12xDtms;
                    Logger.Debug(message, ex);
                }
            }
        }

        /// <summary>
        /// Reloads the additional Dtm catalog information.
        /// </summary>
        public void ReloadAdditionalDtmCatalogInformation()
        {
            try
            {
                this.EnsureDtmCatalogLocationIsSet();
                this.EnsureDirectoriesArePresent();

                // Only the registration entry is reloaded; the catalog XML itself is not read
                // here.
                if (this.DtmCatalogFileInfo.Exists)
                {
                    using (var zf = new ZipFile(this.DtmCatalogFileInfo.FullName))
                    {
                        if (zf.ContainsEntry(Fdt12XRegistrationInformationXmlName))
                        {
                            var newEntry = zf[Fdt12XRegistrationInformationXmlName];
                            using (var stream = new MemoryStream())
                            {
                                newEntry.Extract(stream);
                                stream.Seek(0, SeekOrigin.Begin);
                                var serializer = new XmlSerializer(typeof(FdtDtm12XRegistrationInformation));
                                // Replaces whatever list RefreshFdt12XRegistrationInformation
                                // built with the one stored in the archive.
                                this.FdtDtm12XRegistrationInformation = (FdtDtm12XRegistrationInformation)serializer.Deserialize(stream);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                var message = string.Format(
                    CultureInfo.CurrentUICulture,
                    Properties.Resources.LoadingDtmCatalogFailedPath_,
                    this.DtmCatalogFileInfo.FullName);

                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug(message, ex);
                }

                throw new FdtException(message, ex);
            }
        }

        /// <summary>
        ///   Saves the DTM catalog data.
        /// </summary>
        /// <param name = "content">Content as string</param>
        public virtual void SaveDtmCatalogData(string content)
        {
            try
            {
                this.EnsureDtmCatalogLocationIsSet();
                this.EnsureDirectoriesArePresent();

                lock (this.dtmCatalogContentLock)
                {
                    // Deleting first makes the ZipFile below start a new archive rather than open
                    // the old one and add duplicate entries; FileInfo.Delete does nothing if the
                    // file is already gone.
                    this.DtmCatalogFileInfo.Delete();
                    using (var zf = new ZipFile(this.DtmCatalogFileInfo.FullName))
                    {
                        zf.AddEntry(DtmCatalogXmlName, content, Encoding.UTF8);
                        // Locks the registration list so serialization does not overlap a rebuild
                        // running in RefreshFdt12XRegistrationInformation.
                        lock (this.fdtDtm12XRegistrationInformation)
                        {
                            using (var stream = new MemoryStream())
                            {
                                var serializer = new XmlSerializer(typeof(FdtDtm12XRegistrationInformation));
                                // Serializes the wrapper returned by the property getter, the same
                                // type LoadDtmCatalogData and
                                // ReloadAdditionalDtmCatalogInformation deserialize.
                                serializer.Serialize(stream, this.FdtDtm12XRegistrationInformation);
                                zf.AddEntry(Fdt12XRegistrationInformationXmlName, stream.ToArray());
                            }
                        }

                        // Nothing reaches disk until Save, which writes both entries to the path
                        // given to the constructor.
                        zf.Save();
                    }
                }
            }
            catch (System.Exception ex)
            {
                var message = string.Format(
                    CultureInfo.CurrentUICulture,
                    Properties.Resources.SavingDtmCatalogContentFailedPath_,
                    this.DtmCatalogFileInfo.FullName);

                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug(message, ex);
                }

                throw new FdtException(message, ex);
            }
        }

        /// <summary>
        ///   Saves the icons.
        /// </summary>
        /// <param name = "icons">The icons.</param>
        public virtual void SaveIcons(ReadOnlyCollection<DTMCatalogIcon> icons)
        {
            if (icons == null)
            {
                throw new ArgumentNullException("icons");
            }

            // There is no try here, so an FdtException from SaveCatalogIcon reaches the caller
            // directly, and icons saved before the failure stay on disk.
            this.EnsureDtmCatalogLocationIsSet();
            this.EnsureDirectoriesArePresent();

            foreach (var icon in icons)
            {
                this.SaveCatalogIcon(icon);
            }
        }

        /// <summary>
        /// Writes the update time span table.
        /// </summary>
        /// <param name="updateTimeSpanTable">The update time span table.</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "OK here")]
        public void WriteUpdateTimeSpanTable(List<UpdateTimeSpanTableItem> updateTimeSpanTable)
        {
            if (updateTimeSpanTable == null)
            {
                throw new ArgumentNullException("updateTimeSpanTable");
            }

            try
            {
                this.EnsureDtmCatalogLocationIsSet();
                this.EnsureDirectoriesArePresent();

                lock (this.dtmCatalogContentLock)
                {
                    // Same delete-then-rewrite pattern as SaveDtmCatalogData, under the shared
                    // content lock.
                    this.UpdateTimeSpanTableFileInfo.Delete();
                    var table = new UpdateTimeSpanTable();
                    foreach (var item in updateTimeSpanTable)
                    {
                        // Each item is copied into a fresh entry, flags included, so the
                        // serialized table does not hold the caller's instances.
                        var tableItem = new UpdateTimeSpanTableItem(item.DtmDeviceType, item.FdtVersion, item.UpdateTimeSpanAsTimeSpan);
                        tableItem.HasError = item.HasError;
                        tableItem.IsNew = item.IsNew;
                        tableItem.IsUpdated = item.IsUpdated;
                        tableItem.IsRemoved = item.IsRemoved;
                        table.Items.Add(tableItem);
                    }

                    using (var zf = new ZipFile(this.UpdateTimeSpanTableFileInfo.FullName))
                    {
                        using (var stream = new MemoryStream())
                        {
                            var serializer = new XmlSerializer(typeof(UpdateTimeSpanTable));
                            serializer.Serialize(stream, table);
                            zf.AddEntry(UpdateTimeSpanTableXmlName, stream.ToArray());
                        }

                        // Only after Save does the new table replace the deleted file.
                        zf.Save();
                    }
                }
            }
            catch (System.Exception ex)
            {
                var message = string.Format(
                    CultureInfo.CurrentUICulture,
                    Properties.Resources.SavingDtmCatalogContentFailedPath_,
                    this.DtmCatalogFileInfo.FullName);

                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug(message, ex);
                }

                throw new FdtException(message, ex);
            }
        }

        #endregion Public Members

        #region Protected Members

        /// <summary>
        ///   Loads a DTM catalog icon file.
        /// </summary>
        /// <param name="iconFile">The icon file.</param>
        /// <returns>A dtm catalog icon.</returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "FileInfo is needed here because it only makes sense to load an icon from a file and not from a directory.")]
        protected static DTMCatalogIcon LoadCatalogIcon(FileInfo iconFile)
        {
            if (iconFile == null)
            {
                throw new ArgumentNullException("iconFile");
            }

            // For a path ending in Icons\3f2504e0-4f89-11d3-9a0c-0305e82c3301\Main.ico, iconId is
            // "Main" and typeInfoId is the parent folder name
            // 3f2504e0-4f89-11d3-9a0c-0305e82c3301.
            var iconId = Path.GetFileNameWithoutExtension(iconFile.FullName);
            var typeInfoLocation = Path.GetDirectoryName(iconFile.FullName);
            var typeDirName = typeInfoLocation != null ? new DirectoryInfo(typeInfoLocation) : null;
            var typeInfoId = typeDirName != null ? typeDirName.Name : null;

            // A file with no name or no parent folder cannot be mapped to an icon id and type, so
            // it is rejected before any I/O.
            if (string.IsNullOrEmpty(iconId) || string.IsNullOrEmpty(typeInfoId))
            {
                var message = string.Format(
                    CultureInfo.CurrentUICulture,
                    Properties.Resources.LoadingFdt2IconFailedFormatOfFilenameAndOrLocationIsWrongFile_,
                    iconFile.FullName);

                if (Logger.IsErrorEnabled)
                {
                    Logger.Error(message);
                }

                throw new FdtException(message);
            }

            try
            {
                // The icon is read before the folder name is parsed, so a file in a folder not
                // named as a GUID is loaded and then rejected.
                var icon = LoadIconFile(iconFile);
                // The Guid constructor throws FormatException when the folder name is not a GUID;
                // the catch wraps it as FdtException.
                var dtmId = new Guid(typeInfoId);

                return new DTMCatalogIcon(dtmId, iconId, icon);
            }
            catch (System.Exception ex)
            {
                var message = string.Format(
                    CultureInfo.CurrentUICulture,
                    Properties.Resources.LoadingFdt2IconFailedPath_,
                    iconFile.FullName);

                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug(message, ex);
                }

                throw new FdtException(message, ex);
            }
        }

        /// <summary>
        ///   Loads the icon file.
        /// </summary>
        /// <param name="iconFile">The icon file.</param>
        /// <returns>the loaded icon</returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "FileInfo is needed here because it only makes sense to load an icon from a file and not from a directory.")]
        protected static Icon LoadIconFile(FileInfo iconFile)
        {
            if (iconFile == null)
            {
                throw new ArgumentNullException("iconFile");
            }

            try
            {
                using (
                    var stream = FileHandler.OpenFile(
                        iconFile.FullName,
                        FileMode.Open,
                        FileAccess.Read))
                {
                    // The stream comes from FileHandler.OpenFile opened read-only and is disposed
                    // when the using block ends.
                    var icon = new Icon(stream);
                    return icon;
                }
            }
            catch (System.Exception ex)
            {
                var message = string.Format(
                    CultureInfo.InvariantCulture,
                    Properties.Resources.LoadingFdt2IconFailedPath_,
                    iconFile.FullName);

                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug(message, ex);
                }

                throw new FdtException(message, ex);
            }
        }

        /// <summary>
        ///   Ensures the DTM catalog location is set.
        /// </summary>
        protected virtual void EnsureDtmCatalogLocationIsSet()
        {
            // The null check and assignment happen together under the lock, so concurrent first
            // reads resolve the location only once.
            lock (this.dtmCatalogLocationLock)
            {
                if (this.dtmCatalogDirectoryInfo == null)
                {
                    string[] relPath =
                    {
                        RelativeFdtPath,
                        RelativeDtmCatalogPath
                    };

                    // Resolves the directory from the host's Manufacturer and ApplicationName,
                    // with the FDT and DtmCatalog segments appended in that order.
                    this.dtmCatalogDirectoryInfo = ConfigurationFileSupport.GetConfigurationPath(
                        this.Host.Manufacturer, this.Host.ApplicationName, "BRAMENO", true, false, relPath, true);

                    // Derived paths are refreshed inside the same lock, so no reader sees a
                    // resolved directory paired with stale file paths.
                    this.RefreshProperties();
                }
            }
        }

        /// <summary>
        ///   Refreshes DTM catalog file info.
        /// </summary>
        protected virtual void RefreshDtmCatalogFileInfo()
        {
            if (this.dtmCatalogDirectoryInfo != null)
            {
                // The archive path is derived anew each time the directory changes.
                this.DtmCatalogFileInfo = new FileInfo(Path.Combine(this.dtmCatalogDirectoryInfo.FullName, DtmCatalogFileName));

                // Creates an empty archive so later Exists checks, LastWriteTime and Size find a
                // file; Refresh updates the cached Exists flag afterwards.
                if (!this.DtmCatalogFileInfo.Exists)
                {
                    using (var zf = new ZipFile(this.DtmCatalogFileInfo.FullName))
                    {
                        zf.Save();
                    }

                    this.DtmCatalogFileInfo.Refresh();
                }
            }
            else
            {
                // With no directory all derived paths are null, which the location properties
                // repair by resolving the default on their next read.
                this.DtmCatalogFileInfo = null;
            }
        }

        #endregion Protected Members

        #region Private Members

        /// <summary>
        ///   Ensures the directories are present.
        /// </summary>
        private void EnsureDirectoriesArePresent()
        {
            // Shares the location lock so directories are not created while the location is being
            // resolved or changed.
            lock (this.dtmCatalogLocationLock)
            {
                if (this.dtmCatalogDirectoryInfo != null)
                {
                    // DirectoryInfo caches existence, so Refresh is needed to see deletions made
                    // since the last check.
                    this.dtmCatalogDirectoryInfo.Refresh();

                    if (this.dtmCatalogDirectoryInfo != null && !this.dtmCatalogDirectoryInfo.Exists)
                    {
                        this.dtmCatalogDirectoryInfo.Create();
                        this.dtmCatalogDirectoryInfo.Refresh();
                    }
                }

                // Null until RefreshProperties has run, which EnsureDtmCatalogLocationIsSet
                // guarantees when callers use the usual call order.
                if (this.IconsPathDirectoryInfo != null)
                {
                    this.IconsPathDirectoryInfo.Refresh();
                    if (this.IconsPathDirectoryInfo != null && !this.IconsPathDirectoryInfo.Exists)
                    {
                        this.IconsPathDirectoryInfo.Create();
                        this.IconsPathDirectoryInfo.Refresh();
                    }
                }
            }
        }

        /// <summary>
        ///   Refreshes icons path directory info.
        /// </summary>
        private void RefreshIconsPathDirectoryInfo()
        {
            if (this.dtmCatalogDirectoryInfo != null)
            {
                // Icons sit directly under the catalog directory, so changing the location moves
                // them too.
                this.IconsPathDirectoryInfo = new DirectoryInfo(Path.Combine(this.dtmCatalogDirectoryInfo.FullName, RelativeIconsPath));
            }
            else
            {
                this.IconsPathDirectoryInfo = null;
            }
        }

        /// <summary>
        /// Refreshes the properties.
        /// </summary>
        private void RefreshProperties()
        {
            // All three paths derive from dtmCatalogDirectoryInfo alone, so they stay consistent
            // with one another whatever the call order.
            this.RefreshDtmCatalogFileInfo();
            this.RefreshIconsPathDirectoryInfo();
            this.RefreshUpdateTimeSpanTableFileInfo();
        }

        /// <summary>
        /// Refreshes update time span table file info.
        /// </summary>
        private void RefreshUpdateTimeSpanTableFileInfo()
        {
            if (this.dtmCatalogDirectoryInfo != null)
            {
                // Mirrors RefreshDtmCatalogFileInfo, including creating an empty archive when none
                // exists.
                this.UpdateTimeSpanTableFileInfo = new FileInfo(Path.Combine(this.dtmCatalogDirectoryInfo.FullName, UpdateTimeSpanTableFileName));

                if (!this.UpdateTimeSpanTableFileInfo.Exists)
                {
                    using (var zf = new ZipFile(this.UpdateTimeSpanTableFileInfo.FullName))
                    {
                        zf.Save();
                    }

                    this.UpdateTimeSpanTableFileInfo.Refresh();
                }
            }
            else
            {
                this.UpdateTimeSpanTableFileInfo = null;
            }
        }

        /// <summary>
        ///   Saves a DTM catalog icon.
        /// </summary>
        /// <param name = "dtmCatalogItem">The DTM item.</param>
        private void SaveCatalogIcon(DTMCatalogIcon dtmCatalogItem)
        {
            if (dtmCatalogItem == null)
            {
                throw new ArgumentNullException("dtmCatalogItem");
            }

            // Starts empty so the catch below can still format a message if Path.Combine throws
            // before any path is built.
            var iconFile = string.Empty;

            try
            {
                // Format "D" yields 32 hex digits with hyphens, which new Guid in LoadCatalogIcon
                // parses back when loading the icon.
                iconFile = Path.Combine(this.IconsPathDirectoryInfo.FullName, dtmCatalogItem.TypeInfoId.ToString("D"));

                // The type GUID folder is created on first use, so icons for a new type need no
                // separate setup.
                if (!Directory.Exists(iconFile))
                {
                    Directory.CreateDirectory(iconFile);
                }

                // The id becomes the file name plus ".ico"; LoadCatalogIcon strips the extension
                // to read the same id back.
                iconFile = Path.Combine(iconFile, dtmCatalogItem.Id + ".ico");

                // FileMode.Create truncates an existing file, so saving an icon again overwrites
                // it.
                using (
                    var file = FileHandler.OpenFile(iconFile, FileMode.Create, FileAccess.Write))
                {
                    dtmCatalogItem.Icon.Save(file);
                }
            }
            catch (System.Exception ex)
            {
                var message = string.Format(
                    CultureInfo.InvariantCulture,
                    Properties.Resources.SavingFdt2IconFailedPath_,
                    iconFile);

                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug(message, ex);
                }

                throw new FdtException(message, ex);
            }
        }

        #endregion Private Members
    }
}
