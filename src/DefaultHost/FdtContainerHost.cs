/*
 * Central host object that gives the FDT container and its context objects access to shared
 * services. Many properties simply forward to an IBaseHost. The catalog manager, project manager,
 * topology configuration and runtime configuration are created on first read through
 * ContextFactory, while the UI host and protocol handler registry are created directly; all of
 * these can be replaced through their setters. Command-line values are kept in a dictionary that
 * is read and written case-insensitively under a lock. Dispose releases the references and
 * disposes the base host.
 */
namespace LANLAVAN.BRAMENO.Fdt.DefaultHost
{
    using System;
    using LANLAVAN.BRAMENO.Fdt.DefaultContext;
    using LANLAVAN.BRAMENO.Fdt.DefaultWrapper;
    using LANLAVAN.BRAMENO.Fdt.Protocols;
    using LANLAVAN.BRAMENO.Fdt.UI.Wpf;
    using Microsoft.Win32;
    using System.Collections.Generic;

    [CLSCompliant(false)]
    public class FdtContainerHost : IFdtContainerHost
    {
        #region Fields (17)

        /// <summary>
        /// Receiver of all forwarded properties; only the IFdtContainer constructor creates it,
        /// while the others use the instance passed in.
        /// </summary>
        private readonly IBaseHost baseHost;

        /// <summary>
        /// Also serves as the lock object for every command-line member, so reads and writes from
        /// different threads do not interleave.
        /// </summary>
        private readonly Dictionary<string, string> commandLineDictionary = new Dictionary<string, string>();

        private IFdtContainerConfiguration configuration;
        private int communicationRetries;
        private IFdtContainerContextFactory contextFactory;
        private bool disposed;
        private IFdtContainer fdtContainer;
        private IFdtDtmCatalogManager fdtDtmCatalogManager;
        private IFdtProjectManager fdtProjectManager;
        private IFdtTopologyConfiguration fdtTopologyConfiguration;
        private IFdtUIHost fdtUserInterface;
        private bool interceptDtmCallbacks;
        private IOemCallback oemCallback;
        private IProtocolHandlerRegistry protocolHandlerRegistry;
        private string userName;
        private Version version;
        private IFdtContainerWrapperFactory wrapperFactory;

        #endregion Fields (17)

        #region Constructors (4)

        /// <summary>
        /// Only this constructor sets the container, turns DTM callback interception on and sets
        /// three communication retries; the other constructors leave the container null,
        /// interception false and retries 0.
        /// </summary>
        public FdtContainerHost(IFdtContainer fdtContainer)
        {
            this.fdtContainer = fdtContainer;
            this.InterceptDtmCallbacks = true;
            this.CommunicationRetries = 3;
            this.baseHost = new LANLAVAN.BRAMENO.DefaultHost.BaseHost();
            // Both factories get a reference to this host while it is still being constructed.
            this.ContextFactory = new FdtContainerContextFactory(this);
            this.WrapperFactory = new FdtContainerWrapperFactory(this);
        }

        public FdtContainerHost(IBaseHost baseHost)
        {
            this.baseHost = baseHost;
            this.ContextFactory = new FdtContainerContextFactory(this);
            this.WrapperFactory = new FdtContainerWrapperFactory(this);
        }

        /// <summary>
        /// Lets callers supply their own context factory, which then backs every lazily created
        /// service getter below.
        /// </summary>
        public FdtContainerHost(IBaseHost baseHost, IFdtContainerContextFactory contextFactory)
        {
            this.baseHost = baseHost;
            this.ContextFactory = contextFactory;
            this.WrapperFactory = new FdtContainerWrapperFactory(this);
        }

        public FdtContainerHost(IBaseHost baseHost, IFdtContainerContextFactory contextFactory, IFdtContainerWrapperFactory wrapperFactory)
        {
            this.baseHost = baseHost;
            this.ContextFactory = contextFactory;
            this.WrapperFactory = wrapperFactory;
        }

        #endregion Constructors (4)

        #region Finalizers (1)

        ~FdtContainerHost()
        {
            this.Dispose(false);
        }

        #endregion Finalizers (1)

        #region Properties (24)

        public string[] AllCommandLineKeys
        {
            get
            {
                string[] keys;
                lock (this.commandLineDictionary)
                {
                    // Keys are copied into a new array inside the lock, so callers get a snapshot
                    // that later Set calls do not change.
                    keys = new string[this.commandLineDictionary.Keys.Count];
                    this.commandLineDictionary.Keys.CopyTo(keys, 0);
                    return keys;
                }
            }
        }

        public int CommunicationRetries
        {
            get { return this.communicationRetries; }
            set { this.communicationRetries = value; }
        }

        public string ApplicationName
        {
            get { return this.baseHost.ApplicationName; }
            set { this.baseHost.ApplicationName = value; }
        }

        public ICommunicationUnitManager CommunicationUnitManagerEthernet
        {
            get { return this.baseHost.CommunicationUnitManagerEthernet; }
            set { this.baseHost.CommunicationUnitManagerEthernet = value; }
        }

        public ICommunicationUnitManager CommunicationUnitManagerUsb
        {
            get { return this.baseHost.CommunicationUnitManagerUsb; }
            set { this.baseHost.CommunicationUnitManagerUsb = value; }
        }

        public IFdtContainerContextFactory ContextFactory
        {
            get { return this.contextFactory; }
            set { this.contextFactory = value; }
        }

        public IFdtContainer FdtContainer
        {
            get { return this.fdtContainer; }
        }

        public IFdtDtmCatalogManager FdtDtmCatalogManager
        {
            // Created on the first read through ContextFactory and cached; assigning null makes
            // the next read create a new one.
            get { return this.fdtDtmCatalogManager ?? (this.fdtDtmCatalogManager = this.ContextFactory.CreateDefaultFdtDtmCatalogManager()); }
            set { this.fdtDtmCatalogManager = value; }
        }

        public IFdtProjectManager FdtProjectManager
        {
            get { return this.fdtProjectManager ?? (this.fdtProjectManager = this.ContextFactory.CreateDefaultFdtProjectManager()); }
            set { this.fdtProjectManager = value; }
        }

        public IFdtTopologyConfiguration FdtTopologyConfiguration
        {
            get { return this.fdtTopologyConfiguration ?? (this.fdtTopologyConfiguration = this.ContextFactory.CreateFdtTopologyConfiguration()); }
            set { this.fdtTopologyConfiguration = value; }
        }

        public IFdtUIHost FdtUserInterface
        {
            // Unlike the factory-built services, the UI host is constructed directly with this
            // host.
            get { return this.fdtUserInterface ?? (this.fdtUserInterface = new FdtUIHost(this)); }
            set { this.fdtUserInterface = value; }
        }

        public bool InterceptDtmCallbacks
        {
            get { return this.interceptDtmCallbacks; }
            set { this.interceptDtmCallbacks = value; }
        }

        public bool IsService
        {
            get { return this.baseHost.IsService; }
            set { this.baseHost.IsService = value; }
        }

        public string Manufacturer
        {
            get { return this.baseHost.Manufacturer; }
            set { this.baseHost.Manufacturer = value; }
        }

        /// <summary>
        /// Stored as given with no default; it stays null unless a caller assigns it, and Dispose
        /// leaves it untouched.
        /// </summary>
        public IOemCallback OemCallback
        {
            get { return this.oemCallback; }
            set { this.oemCallback = value; }
        }

        public IProgressHandler ProgressHandler
        {
            get { return this.baseHost.ProgressHandler; }
            set { this.baseHost.ProgressHandler = value; }
        }

        public IProtocolHandlerRegistry ProtocolHandlerRegistry
        {
            // A plain ProtocolHandlerRegistry is created on first read when none was assigned.
            get { return this.protocolHandlerRegistry ?? (this.protocolHandlerRegistry = new ProtocolHandlerRegistry()); }
            set { this.protocolHandlerRegistry = value; }
        }

        public IFdtContainerConfiguration RuntimeFrameConfiguration
        {
            get { return this.configuration ?? (this.configuration = this.ContextFactory.CreateFdtContainerConfiguration()); }
            set { this.configuration = value; }
        }

        public IService Service
        {
            get { return this.baseHost.Service; }
            set { this.baseHost.Service = value; }
        }

        public ITaskHandler TaskHandler
        {
            get { return this.baseHost.TaskHandler; }
            set { this.baseHost.TaskHandler = value; }
        }

        public LANLAVAN.BRAMENO.UI.IUIHost UserInterface
        {
            get { return this.baseHost.UserInterface; }
            set { this.baseHost.UserInterface = value; }
        }

        /// <summary>
        /// Plain stored value with no default; null until assigned.
        /// </summary>
        public string UserName
        {
            get { return this.userName; }
            set { this.userName = value; }
        }

        public Version Version
        {
            get { return this.version; }
            set { this.version = value; }
        }

        public IFdtContainerWrapperFactory WrapperFactory
        {
            get { return this.wrapperFactory; }
            set { this.wrapperFactory = value; }
        }

        #endregion Properties (24)

        #region Methods (5)

        // Public Methods (4) 

        public IRegistryMonitor CreateRegistryMonitor(RegistryHive registryHive, string subkey)
        {
            return this.baseHost.CreateRegistryMonitor(registryHive, subkey);
        }

        public void Dispose()
        {
            this.Dispose(true);

            GC.SuppressFinalize(this);
        }

        public string GetCommandLineValue(string key)
        {
            lock (this.commandLineDictionary)
            {
                string dictionaryKey = null;
                // Every key is compared, so a lookup costs one comparison per stored key; because
                // Set reuses an existing key's spelling, at most one key matches.
                foreach (var dicKey in this.commandLineDictionary.Keys)
                {
                    // dictionary keys may be casesensitive, so we 
                    // need to compare both strings ignoring the case
                    if (string.Compare(key, dicKey, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        dictionaryKey = dicKey;
                    }
                }

                if (dictionaryKey != null)
                {
                    // Example: after SetCommandLineValue("Port", "5"), a call with "PORT" finds
                    // the key "Port" and returns "5"; an absent key returns null.
                    return this.commandLineDictionary[dictionaryKey];
                }

                return null;
            }
        }

        public void SetCommandLineValue(string key, string value)
        {
            lock (this.commandLineDictionary)
            {
                string dictionaryKey = null;
                foreach (var dicKey in this.commandLineDictionary.Keys)
                {
                    // dictionary keys may be casesensitive, so we 
                    // need to compare both strings ignoring the case
                    if (string.Compare(key, dicKey, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        dictionaryKey = dicKey;
                    }
                }

                // An existing key keeps its original spelling and only its value changes: setting
                // "PORT" to "6" after "Port" was stored updates the "Port" entry.
                if (dictionaryKey != null)
                {
                    this.commandLineDictionary[dictionaryKey] = value;
                }
                else
                {
                    // A new key is stored as given; a null key matches nothing above and makes Add
                    // throw ArgumentNullException.
                    this.commandLineDictionary.Add(key, value);
                }
            }
        }

        // Private Methods (1) 

        private void Dispose(bool disposing)
        {
            // The disposed flag makes a second Dispose skip all work, so the base host is disposed
            // at most once.
            if (!this.disposed)
            {
                // Other objects are touched only on explicit disposal; when called from the
                // finalizer, they may already have been finalized.
                if (disposing)
                {
                    this.fdtContainer = null;

                    // The service properties are cleared through their setters, which just assign
                    // null to the backing fields.
                    this.ContextFactory = null;
                    this.WrapperFactory = null;

                    this.FdtDtmCatalogManager = null;
                    this.FdtTopologyConfiguration = null;
                    this.FdtProjectManager = null;

                    this.FdtUserInterface = null;
                    this.RuntimeFrameConfiguration = null;

                    // The base host is disposed along with this host, including one supplied to a
                    // constructor.
                    this.baseHost.Dispose();
                }
            }

            this.disposed = true;
        }

        #endregion Methods (5)
    }
}
