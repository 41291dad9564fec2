/*
 * Keeps the container settings as an XPath document read from a config file. Each property reads
 * or writes one attribute value by XPath, and reading a setting opens the default file on demand.
 * Setters compare the new value with the stored one, replace the document and mark it dirty. Save
 * writes the whole document back through RuntimeFrameConfigurationXml. Open loads from disk only
 * when both the file and a ".keep" marker exist; otherwise Create rebuilds it from an embedded
 * default, unpacks the embedded schema zip and sets the schema, bulk-data and surrogate paths. One
 * lock guards the document and the bound file reference.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml.XPath;
using LANLAVAN.BRAMENO;
using LANLAVAN.BRAMENO.Configuration;
using LANLAVAN.BRAMENO.FileHandling;
using LANLAVAN.BRAMENO.Fdt.Exceptions;
using LANLAVAN.BRAMENO.Fdt.Properties;
using LANLAVAN.BRAMENO.UI;
using LANLAVAN.BRAMENO.Xml;
using Ionic.Zip;
using log4net;

namespace LANLAVAN.BRAMENO.Fdt.DefaultHost
{
    [CLSCompliant(false)]
    public class FdtContainerConfiguration : IFdtContainerConfiguration
    {
        /// <summary>
        /// Subfolder under the configuration root that holds the config file and, with BulkData
        /// below it, the bulk-data root.
        /// </summary>
        public const string RelativeConfigurationPath = "FDT";

        private const string FdtContainerConfigFileName = "fdtContainer.config";

        private const string RelativeBulkDataPath = "BulkData";

        private const string RelativeFdtXmlSchemasPath = "FDT XML Schemas";

        /// <summary>
        /// Each XPath below selects the value attribute of one keyed add element under
        /// configuration/appSettings; GetValue and SetValue use them as keys.
        /// </summary>
        private const string XPathAccidentallyShutdownedDtms =
            "/configuration/appSettings/settings/sessionManagement/add[@key='AccidentallyShutdownedDTMs']/@value";

        private const string XPathAllowPrivateDtmDialogs =
            "/configuration/appSettings/userMessage/add[@key='allowPrivateDTMDialogs']/@value";

        private const string XPathDoValidation = "/configuration/appSettings/SchemaValidation/add[@key='DoValidation']/@value";

        private const string XPathDtmAllowShutdownWhileOnline =
            "/configuration/appSettings/settings/add[@key='DTMAllowShutdownWhileOnline']/@value";

        private const string XPathDtmCatalogUpdateThreadingModel =
            "/configuration/appSettings/settings/add[@key='DTMCatalogUpdateThreadingModel']/@value";

        private const string XPathDtmCloseGuiRequestTimeout =
            "/configuration/appSettings/timeouts/add[@key='DTMCloseGUIRequestTimeout']/@value";

        private const string XPathDtmOfflineRequestTimeout =
            "/configuration/appSettings/timeouts/add[@key='DTMOfflineRequestTimeout']/@value";

        private const string XPathDtmOnlineOperationDelay =
            "/configuration/appSettings/timeouts/add[@key='DTMOnlineOperationDelay']/@value";

        private const string XPathDtmSetCommunicationDelay =
            "/configuration/appSettings/timeouts/add[@key='DTMSetCommunicationDelay']/@value";

        private const string XPathDtmShutdownTimeout =
            "/configuration/appSettings/timeouts/add[@key='DTMShutdownTimeout']/@value";

        private const string XPathDtmTagChangeAllowed =
            "/configuration/appSettings/settings/add[@key='DTMTagChangeAllowed']/@value";

        private const string XPathDtmThreadingModel = "/configuration/appSettings/settings/add[@key='DTMThreadingModel']/@value";

        private const string XPathFdt1SurrogateServer =
            "/configuration/appSettings/settings/fdt1Surrogate/add[@key='Server']/@value";

        private const string XPathFdtXmlSchemas = "/configuration/appSettings/directorypaths/add[@key='FDTXMLSchemas']/@value";

        private const string XPathFrameCustomWrapperProgId =
            "/configuration/appSettings/settings/fdt1Surrogate/add[@key='FrameCustomWrapperProgId']/@value";

        private const string XPathHasGui = "/configuration/appSettings/userMessage/add[@key='hasGUI']/@value";

        private const string XPathProblemReport = "/configuration/appSettings/settings/sessionManagement/add[@key='ProblemReport']/@value";

        private const string XPathResultStatus = "/configuration/appSettings/userMessage/add[@key='resultStatus']/@value";

        private const string XPathRootPath = "/configuration/appSettings/settings/dtmBulkData/add[@key='RootPath']/@value";

        private const string XPathRunningDtmLimit = "/configuration/appSettings/settings/add[@key='RunningDTMLimit']/@value";

        private const string XPathSessionLocation =
            "/configuration/appSettings/settings/sessionManagement/add[@key='SessionLocation']/@value";

        private const string XPathUseFixRootPath = "/configuration/appSettings/settings/dtmBulkData/add[@key='UseFixRootPath']/@value";

        private const string XPathUseSessions = "/configuration/appSettings/settings/sessionManagement/add[@key='UseSessions']/@value";

        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IFdtContainerHost host;

        /// <summary>
        /// Guards configurationXml and configurationXmlFileInfo, which Close, ReadFromStream,
        /// Create and SetValue replace.
        /// </summary>
        private readonly object configurationXmlLock = new object();

        /// <summary>
        /// Null while closed; IsOpen is just a null test on this field.
        /// </summary>
        private IXPathNavigable configurationXml;

        private FileInfo configurationXmlFileInfo;

        /// <summary>
        /// Set by SetValue and by loading the embedded default, and cleared by a load from file and
        /// by Save; Close(true) saves only while it is set.
        /// </summary>
        private bool isDirty;

        public FdtContainerConfiguration(IFdtContainerHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// Text settings like this one are stored and returned exactly as given, with no
        /// validation.
        /// </summary>
        public string AccidentallyShutdownedDtms
        {
            get { return GetValue(XPathAccidentallyShutdownedDtms); }
            set { SetValue(XPathAccidentallyShutdownedDtms, value); }
        }

        public bool AllowPrivateDtmDialogs
        {
            // bool.Parse accepts "True" or "False" in any letter case and throws for any other
            // stored text; the setter always writes "True" or "False".
            get { return bool.Parse(GetValue(XPathAllowPrivateDtmDialogs)); }
            set { SetValue(XPathAllowPrivateDtmDialogs, value.ToString(CultureInfo.InvariantCulture)); }
        }

        [Browsable(false)]
        public DirectoryInfo ConfigurationXmlDirectoryInfo
        {
            // Null while no file is bound, for example after Close or while only the embedded
            // default is loaded.
            get { return ConfigurationXmlFileInfo != null ? ConfigurationXmlFileInfo.Directory : null; }
        }

        [Browsable(false)]
        public FileInfo ConfigurationXmlFileInfo
        {
            get { return configurationXmlFileInfo; }
        }

        public bool DoValidation
        {
            get { return bool.Parse(GetValue(XPathDoValidation)); }
            set { SetValue(XPathDoValidation, value.ToString(CultureInfo.InvariantCulture)); }
        }

        public bool DtmAllowShutdownWhileOnline
        {
            get { return bool.Parse(GetValue(XPathDtmAllowShutdownWhileOnline)); }
            set { SetValue(XPathDtmAllowShutdownWhileOnline, value.ToString(CultureInfo.InvariantCulture)); }
        }

        public string DtmCatalogUpdateThreadingModel
        {
            get { return GetValue(XPathDtmCatalogUpdateThreadingModel); }
            set
            {
                // Only these four exact strings pass; the comparison is case-sensitive, so
                // "SharedThread" throws before anything is stored.
                if ((value != "sharedThread")
                    && (value != "dtmThread")
                    && (value != "dtmProcessPool")
                    && (value != "sharedProcess"))
                {
                    throw new FdtException(Resources.ValueShouldBeEitherSharedThreadDtmThreadDtmProcessPoolOrSharedProcess);
                }

                SetValue(XPathDtmCatalogUpdateThreadingModel, value);
            }
        }

        public int DtmCloseGuiRequestTimeout
        {
            // Parsed with the invariant culture, matching how the setter formats the number, so
            // the stored text round-trips whatever the UI culture is.
            get { return int.Parse(GetValue(XPathDtmCloseGuiRequestTimeout), CultureInfo.InvariantCulture); }
            set
            {
                // 1999 throws; 2000 and above are stored.
                if (value < 2000)
                {
                    throw new FdtException(Resources.ValueShouldBeAtLeast2000);
                }

                SetValue(XPathDtmCloseGuiRequestTimeout, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        public int DtmOfflineRequestTimeout
        {
            get { return int.Parse(GetValue(XPathDtmOfflineRequestTimeout), CultureInfo.InvariantCulture); }
            set
            {
                if (value < 2000)
                {
                    throw new FdtException(Resources.ValueShouldBeAtLeast2000);
                }

                SetValue(XPathDtmOfflineRequestTimeout, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        public int DtmOnlineOperationDelay
        {
            // Unlike the timeouts, no lower bound applies here; zero and negative numbers are
            // stored as given.
            get { return int.Parse(GetValue(XPathDtmOnlineOperationDelay), CultureInfo.InvariantCulture); }
            set { SetValue(XPathDtmOnlineOperationDelay, value.ToString(CultureInfo.InvariantCulture)); }
        }

        public int DtmSetCommunicationDelay
        {
            get { return int.Parse(GetValue(XPathDtmSetCommunicationDelay), CultureInfo.InvariantCulture); }
            set { SetValue(XPathDtmSetCommunicationDelay, value.ToString(CultureInfo.InvariantCulture)); }
        }

        public int DtmShutdownTimeout
        {
            get { return int.Parse(GetValue(XPathDtmShutdownTimeout), CultureInfo.InvariantCulture); }
            set
            {
                if (value < 2000)
                {
                    throw new FdtException(Resources.ValueShouldBeAtLeast2000);
                }

                SetValue(XPathDtmShutdownTimeout, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        public bool DtmTagChangeAllowed
        {
            get { return bool.Parse(GetValue(XPathDtmTagChangeAllowed)); }
            set { SetValue(XPathDtmTagChangeAllowed, value.ToString(CultureInfo.InvariantCulture)); }
        }

        public string DtmThreadingModel
        {
            get { return GetValue(XPathDtmThreadingModel); }
            set
            {
                if ((value != "sharedThread")
                    && (value != "dtmThread")
                    && (value != "dtmProcessPool")
                    && (value != "sharedProcess"))
                {
                    throw new FdtException(Resources.ValueShouldBeEitherSharedThreadDtmThreadDtmProcessPoolOrSharedProcess);
                }

                SetValue(XPathDtmThreadingModel, value);
            }
        }

        public string Fdt1SurrogateServer
        {
            get { return GetValue(XPathFdt1SurrogateServer); }
            set { SetValue(XPathFdt1SurrogateServer, value); }
        }

        [Browsable(false)]
        public DirectoryInfo FdtXmlSchemaDirectory
        {
            get
            {
                // Derived from the folder of the bound config file, not from the FdtXmlSchemas
                // setting: a file in folder D gives D\FDT XML Schemas. A new DirectoryInfo is
                // built on each read, and the folder need not exist.
                if (ConfigurationXmlDirectoryInfo != null)
                {
                    var directoryFullName = Path.Combine(ConfigurationXmlDirectoryInfo.FullName, RelativeFdtXmlSchemasPath);
                    var directoryInfo = new DirectoryInfo(directoryFullName);
                    return directoryInfo;
                }

                return null;
            }
        }

        public string FdtXmlSchemas
        {
            get { return GetValue(XPathFdtXmlSchemas); }
            set { SetValue(XPathFdtXmlSchemas, value); }
        }

        public string FrameCustomWrapperProgId
        {
            get { return GetValue(XPathFrameCustomWrapperProgId); }
            set { SetValue(XPathFrameCustomWrapperProgId, value); }
        }

        public bool HasGui
        {
            get { return bool.Parse(GetValue(XPathHasGui)); }
            set { SetValue(XPathHasGui, value.ToString(CultureInfo.InvariantCulture)); }
        }

        public IFdtContainerHost Host
        {
            get { return host; }
        }

        [Browsable(false)]
        public bool IsDirty
        {
            get { return isDirty; }
        }

        public bool IsOpen
        {
            get
            {
                bool value;

                // Read under the lock so a concurrent Close or load is seen either before or
                // after, never halfway.
                lock (configurationXmlLock)
                {
                    value = configurationXml != null;
                }

                return value;
            }
        }

        public string ProblemReport
        {
            get { return GetValue(XPathProblemReport); }
            set { SetValue(XPathProblemReport, value); }
        }

        public string ResultStatus
        {
            get { return GetValue(XPathResultStatus); }
            set
            {
                // Only these four exact, case-sensitive strings are accepted.
                if ((value != "notSupported")
                    && (value != "denied")
                    && (value != "systemResponse")
                    && (value != "ok"))
                {
                    throw new FdtException(Resources.ValueShouldBeEitherNotSupportedDeniedSystemResponseOrOk);
                }

                SetValue(XPathResultStatus, value);
            }
        }

        public string RootPath
        {
            get { return GetValue(XPathRootPath); }
            set { SetValue(XPathRootPath, value); }
        }

        public int RunningDtmLimit
        {
            get { return int.Parse(GetValue(XPathRunningDtmLimit), CultureInfo.InvariantCulture); }
            set
            {
                // 1, 0 and negative limits throw; 2 is the smallest stored value.
                if (value < 2)
                {
                    throw new FdtException(Resources.ValueShouldBeAtLeast2);
                }

                SetValue(XPathRunningDtmLimit, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        [Browsable(false)]
        public virtual string RuntimeFrameConfigurationXml
        {
            get
            {
                // Opening here lets the first reader load or build the file without an explicit
                // Open call.
                if (!IsOpen)
                {
                    Open();
                }

                XPathNavigator xPathNavigator;

                if (IsOpen)
                {
                    lock (configurationXmlLock)
                    {
                        // A navigator on the document root yields the full document as XML text,
                        // which Save writes out unchanged.
                        xPathNavigator = configurationXml.CreateNavigator();

                        if (xPathNavigator != null)
                        {
                            return xPathNavigator.OuterXml;
                        }
                    }
                }

                return null;
            }
        }

        public string SessionLocation
        {
            get { return GetValue(XPathSessionLocation); }
            set { SetValue(XPathSessionLocation, value); }
        }

        [Localizable(false)]
        public bool UseFixRootPath
        {
            // Stored as "1" or "0" rather than a boolean word; any other stored text reads as
            // false.
            get { return GetValue(XPathUseFixRootPath) == "1"; }
            set { SetValue(XPathUseFixRootPath, value ? "1" : "0"); }
        }

        public bool UseSessions
        {
            get { return bool.Parse(GetValue(XPathUseSessions)); }
            set { SetValue(XPathUseSessions, value.ToString(CultureInfo.InvariantCulture)); }
        }

        public void AdjustFdt1SurrogateServerPath()
        {
            // GetDirectoryName returns null for a root path, and then the setting is left
            // unchanged.
            var executingDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (executingDirectory == null)
            {
                return;
            }

            var path = Path.Combine(executingDirectory, "Fdt1Surrogate.exe");
            var fileInfo = new FileInfo(path);
            // Only a surrogate executable that exists beside this assembly replaces the stored
            // server path; otherwise the current value stays.
            if (fileInfo.Exists)
            {
                Fdt1SurrogateServer = fileInfo.FullName;
            }
        }

        /// <summary>
        /// The parameterless close saves pending changes before unloading.
        /// </summary>
        public virtual void Close()
        {
            Close(true);
        }

        public virtual void Close(bool saveIfDirty)
        {
            // With saveIfDirty false, unsaved changes are dropped; Open's error path uses this to
            // discard a failed attempt without writing it.
            if (saveIfDirty && isDirty)
            {
                Save();
            }

            // Clears the document and the file reference together, so IsOpen turns false and the
            // next setting read opens again.
            lock (configurationXmlLock)
            {
                configurationXml = null;
                configurationXmlFileInfo = null;
            }
        }

        public virtual void Create(bool commonConfiguration, bool versionDependent)
        {
            // Refuses to run while a document is loaded, so callers must Close first.
            if (IsOpen)
            {
                var exceptionMessage = string.Format(
                    CultureInfo.CurrentUICulture, Resources.CouldNotCreateNewFilePleaseCloseTheOpenOneFirstFile_, ConfigurationXmlFileInfo.FullName);
                throw new FdtException(exceptionMessage);
            }

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug(Resources.LoadingDefaultFdtContainerConfigurationFromResource);
            }

            // After this the default document is loaded and dirty, but no file is bound yet.
            LoadDefaultConfiguration();

            lock (configurationXmlLock)
            {
                // Save below writes only when this file info reports an existing file, and throws
                // FdtException otherwise.
                configurationXmlFileInfo = CreateEmptyConfigurationXmlFile(commonConfiguration, versionDependent);
            }

            // The first save writes the plain default. AdjustConfiguration then changes paths
            // through setters, which set the dirty flag again, so a second save follows. The
            // schema step needs the file bound above, so this order must be kept.
            Save();
            AdjustConfiguration();

            if (IsDirty)
            {
                Save();
            }
        }

        public virtual void Open(bool commonConfiguration, bool versionDependent)
        {
            // Resolves the file at the chosen location and delegates to the FileInfo overload.
            Open(GetFdtContainerConfigurationFileInfo(commonConfiguration, versionDependent));
        }

        public virtual void Open()
        {
            // Uses the common, version-independent location, the same one that Open(FileInfo) and
            // Create(true, false) use.
            Open(GetFdtContainerConfigurationFileInfo(true, false));
        }

        public void Open(FileInfo fdtContainerConfigurationFileInfo)
        {
            if (fdtContainerConfigurationFileInfo == null)
            {
                throw new ArgumentNullException("fdtContainerConfigurationFileInfo");
            }

            string exceptionMessage;

            // Reuses the create-time message, naming the requested file.
            if (IsOpen)
            {
                exceptionMessage = string.Format(
                    CultureInfo.CurrentUICulture, Resources.CouldNotCreateNewFilePleaseCloseTheOpenOneFirstFile_, fdtContainerConfigurationFileInfo.FullName);
                throw new FdtException(exceptionMessage);
            }

            try
            {
                // The ".keep" marker is looked up next to the common, version-independent file,
                // whichever file is being opened. A load from disk happens only when both that
                // file and the marker exist; otherwise the file is rebuilt from the embedded
                // default.
                var keepFileInfo = new FileInfo(GetFdtContainerConfigurationFileInfo(true, false) + ".keep");

                if (fdtContainerConfigurationFileInfo.Exists && keepFileInfo.Exists)
                {
                    if (Logger.IsDebugEnabled)
                    {
                        exceptionMessage = string.Format(
                            CultureInfo.CurrentUICulture, Resources.LoadingFdtContainerConfigurationFrom_, fdtContainerConfigurationFileInfo.FullName);
                        Logger.Debug(exceptionMessage);
                    }

                    using (var fileStream = FileHandler.OpenFile(fdtContainerConfigurationFileInfo.FullName, FileMode.Open, FileAccess.Read))
                    {
                        ReadFromStream(fileStream, fdtContainerConfigurationFileInfo);
                        // Memory now matches disk, so the document starts clean.
                        isDirty = false;
                    }
                }
                else
                {
                    // Rebuilds at the common, version-independent location, not necessarily at the
                    // requested file. If the requested file is still missing, the check below
                    // throws, and the catch below handles that exception too.
                    Create(true, false);

                    // Refresh() is mandatory. Otherwise the outdated state would take over.
                    fdtContainerConfigurationFileInfo.Refresh();
                    if (!fdtContainerConfigurationFileInfo.Exists)
                    {
                        exceptionMessage = Resources.CouldNotOpenFileFileNotFound;
                        throw new FdtException(exceptionMessage);
                    }
                }
            }
            catch (FdtException)
            {
                Close(false);
                Create(true, false);

                // Refresh() is mandatory. Otherwise the outdated state would take over.
                fdtContainerConfigurationFileInfo.Refresh();
                // A second failure is not retried; this exception goes to the caller.
                if (!fdtContainerConfigurationFileInfo.Exists)
                {
                    exceptionMessage = Resources.CouldNotOpenFileFileNotFound;
                    throw new FdtException(exceptionMessage);
                }
            }
        }

        public virtual void Save()
        {
            // Only an existing bound file is written. With no bound file, or a bound file that no
            // longer exists, this logs and throws, so a loaded default cannot be saved until
            // Create binds a file.
            if (ConfigurationXmlFileInfo != null && ConfigurationXmlFileInfo.Exists)
            {
                if (Logger.IsDebugEnabled)
                {
                    var exceptionMessage = string.Format(
                        CultureInfo.CurrentUICulture, Resources.SavingFdtContainerConfigurationTo_, ConfigurationXmlFileInfo.FullName);
                    Logger.Debug(exceptionMessage);
                }

                // FileMode.Create truncates, so the whole document replaces the file's previous
                // content.
                using (var fileStream = FileHandler.OpenFile(ConfigurationXmlFileInfo.FullName, FileMode.Create, FileAccess.ReadWrite))
                {
                    WriteToStream(fileStream);
                    isDirty = false;
                }
            }
            else
            {
                var exceptionMessage = Resources.CouldNotSaveFile;

                if (Logger.IsErrorEnabled)
                {
                    Logger.Error(exceptionMessage);
                }

                throw new FdtException(exceptionMessage);
            }
        }

        protected void AdjustBulkDataRootPath()
        {
            // Sets the fixed-root flag and stores the resolved FDT\BulkData folder; both go
            // through setters and mark the document dirty only if they change.
            var relativeConfigurationDirectories = new[] { RelativeConfigurationPath, RelativeBulkDataPath };
            UseFixRootPath = true;
            RootPath = ConfigurationFileSupport.GetConfigurationPath(
                Host.Manufacturer, Host.ApplicationName, "BRAMENO", true, false, relativeConfigurationDirectories, true).FullName;
        }

        protected void AdjustConfiguration()
        {
            // The schema step runs first and throws when no file is bound; each step writes its
            // result through setters.
            AdjustFdtXmlSchemaPath();
            AdjustBulkDataRootPath();
            AdjustFdt1SurrogateServerPath();
        }

        protected void AdjustFdtXmlSchemaPath()
        {
            if (ConfigurationXmlDirectoryInfo == null)
            {
                var exceptionMessage = Resources.CouldNotAdjustFdtXmlSchemaPathFdtConfigurationDirectoryNotSet;
                throw new FdtException(exceptionMessage);
            }

            InstallDefaultFdtXmlSchemas();

            // The property builds a new DirectoryInfo, so Exists reflects the folder after
            // extraction; if extraction failed and the folder is missing, the stored path keeps
            // its old value.
            if (FdtXmlSchemaDirectory.Exists)
            {
                FdtXmlSchemas = FdtXmlSchemaDirectory.FullName;
            }
        }

        protected virtual void LoadDefaultConfiguration()
        {
            // If the embedded resource is missing, the document and the dirty flag are left as
            // they were.
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("LANLAVAN.BRAMENO.Fdt.Resources.RuntimeFrame.dll.config"))
            {
                if (stream != null)
                {
                    ReadFromStream(stream, null);
                    // Marked dirty because the default exists only in memory until it is saved.
                    isDirty = true;
                }
            }
        }

        protected virtual void ReadFromStream(Stream streamToReadFrom, FileInfo fileInfo)
        {
            string content;

            // The whole stream is read into a string and parsed from that; disposing the reader
            // also closes the passed stream. The document and the file reference are then swapped
            // together under the lock.
            using (var streamReader = new StreamReader(streamToReadFrom))
            {
                content = streamReader.ReadToEnd();

                using (var stringReader = new StringReader(content))
                {
                    lock (configurationXmlLock)
                    {
                        configurationXml = new XPathDocument(stringReader);
                        configurationXmlFileInfo = fileInfo;
                    }
                }
            }
        }

        protected virtual void WriteToStream(Stream streamToWriteTo)
        {
            // Disposing the writer flushes and closes the passed stream.
            using (var streamWriter = new StreamWriter(streamToWriteTo))
            {
                streamWriter.Write(RuntimeFrameConfigurationXml);
            }
        }

        private FileInfo CreateEmptyConfigurationXmlFile(bool commonConfiguration, bool versionDependent)
        {
            var relativeConfigurationDirectory = new[] { RelativeConfigurationPath };

            var configurationFileInfo = ConfigurationFileSupport.GetConfigurationFileInfo(
                Host.Manufacturer,
                Host.ApplicationName,
                "BRAMENO",
                commonConfiguration,
                versionDependent,
                relativeConfigurationDirectory,
                FdtContainerConfigFileName,
                true);

            return configurationFileInfo;
        }

        private FileInfo GetFdtContainerConfigurationFileInfo(bool commonConfiguration, bool versionDependent)
        {
            var relativeConfigurationDirectory = new[] { RelativeConfigurationPath };

            // The same lookup as CreateEmptyConfigurationXmlFile, except that the last argument is
            // false here.
            var configurationFileInfo = ConfigurationFileSupport.GetConfigurationFileInfo(
                Host.Manufacturer,
                Host.ApplicationName,
                "BRAMENO",
                commonConfiguration,
                versionDependent,
                relativeConfigurationDirectory,
                FdtContainerConfigFileName,
                false);

            return configurationFileInfo;
        }

        private string GetValue(string path)
        {
            if (!IsOpen)
            {
                // Any setting read opens the default file on demand.
                Open();
            }

            return XPathDocumentAccessor.GetValue(configurationXml, path);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "OK here.")]
        private void InstallDefaultFdtXmlSchemas()
        {
            string exceptionMessage;

            // A bound file is required because the zip is written and unpacked in that file's
            // folder.
            if (ConfigurationXmlDirectoryInfo == null)
            {
                exceptionMessage = Resources.CouldNotInstallDefaultFdtXmlSchemasFdtConfigurationDirectoryNotSet;
                throw new FdtException(exceptionMessage);
            }

            try
            {
                string zipFilename;

                // The embedded archive is first copied to a temporary zip beside the config file.
                zipFilename = Path.Combine(ConfigurationXmlDirectoryInfo.FullName, "FdtXmlSchemas.zip");

                using (var zipStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("LANLAVAN.BRAMENO.Fdt.Resources.FdtXmlSchemas.zip"))
                {
                    if (zipStream != null)
                    {
                        using (var fileStream = FileHandler.OpenFile(zipFilename, FileMode.Create, FileAccess.ReadWrite))
                        {
                            int bytesRead;
                            var buffer = new byte[4096];
                            // Read returns 0 only at end of stream, and each write copies just
                            // bytesRead bytes, so a last partial block of 1000 out of 4096 is
                            // copied exactly.
                            while ((bytesRead = zipStream.Read(buffer, 0, 4096)) != 0)
                            {
                                fileStream.Write(buffer, 0, bytesRead);
                            }
                        }
                    }
                }

                // Leftover .tmp files anywhere below the schema folder are removed before
                // extraction.
                if (FdtXmlSchemaDirectory.Exists)
                {
                    var deleteFileInfos = FdtXmlSchemaDirectory.EnumerateFiles("*.tmp", SearchOption.AllDirectories);

                    foreach (var tempFileInfo in deleteFileInfos)
                    {
                        tempFileInfo.Delete();
                    }
                }

                using (var zip = new ZipFile(zipFilename))
                {
                    // Extracts into the config folder itself, overwriting existing files; the
                    // schema folder checked afterwards is its FDT XML Schemas subfolder.
                    zip.ExtractAll(ConfigurationXmlDirectoryInfo.FullName, ExtractExistingFileAction.OverwriteSilently);
                }

                FdtXmlSchemaDirectory.Refresh();
                // Grants the access rights on the schema folder only after extraction has filled
                // it.
                ConfigurationFileSupport.SetFullAccessRightsToCommonConfigurationForAuthenticatedUsers(FdtXmlSchemaDirectory);

                var fileInfo = new FileInfo(zipFilename);
                // The temporary zip is deleted once it has been unpacked.
                if (fileInfo.Exists)
                {
                    fileInfo.Delete();
                }
            }
            catch (System.Exception)
            {
                // Any failure while copying, cleaning, extracting or setting rights is shown
                // through the host's user interface and not thrown. Create therefore continues,
                // and AdjustFdtXmlSchemaPath sets the schema path only if the folder exists.
                exceptionMessage = string.Format(
                    CultureInfo.CurrentUICulture, 
                    Resources.CouldNotInstallFdtXmlSchemasPleaseDeleteTheFolder_Manually, 
#pragma warning disable 612,618
                    ConfigurationXmlDirectoryInfo.FullName);
                Host.UserInterface.DisplayMessage(exceptionMessage, Resources.UnzippingFiles, MessageButton.OK, MessageType.Error, DefaultMessageButton.First);
#pragma warning restore 612,618
            }
        }

        private void SetValue(string path, string value)
        {
            string exceptionMessage;

            // The lock is held across the compare and the write, so no other locked member sees
            // them split; GetValue may open the file first if nothing is loaded.
            lock (configurationXmlLock)
            {
                // Writing the stored value again changes nothing: setting DtmShutdownTimeout to
                // 5000 when the file already holds "5000" neither logs nor marks the document
                // dirty.
                if (GetValue(path) != value)
                {
                    if (Logger.IsDebugEnabled)
                    {
                        exceptionMessage = string.Format(
                            CultureInfo.CurrentUICulture, Resources.ChangingFdtContainerComponentConfigurationSetting_To_, path, value);
                        Logger.Debug(exceptionMessage);
                    }

                    // The accessor returns a document, which replaces the stored one.
                    configurationXml = XPathDocumentAccessor.SetValue(configurationXml, path, value);
                    isDirty = true;

                    if (Logger.IsDebugEnabled)
                    {
                        exceptionMessage = string.Format(
                            CultureInfo.CurrentUICulture, Resources.successfullyChangedFdtContainerComponentConfiguration_HasBeenSetTo_, path, value);
                        Logger.Debug(exceptionMessage);
                    }
                }
            }
        }
    }
}
