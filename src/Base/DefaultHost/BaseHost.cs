namespace LANLAVAN.BRAMENO.DefaultHost
{
    using System;
    using LANLAVAN.BRAMENO.UI;
    using Microsoft.Win32;

    /// <summary>
    /// The application's base host: it keeps the names, the user interface and the handlers the
    /// application sets on it.
    /// </summary>
    public class BaseHost : IBaseHost
    {
        /// <summary>
        /// Gets or sets the name of the application.
        /// </summary>
        public string ApplicationName { get; set; }

        /// <summary>
        /// Gets or sets the manager of the communication units reached over Ethernet, or null.
        /// </summary>
        public ICommunicationUnitManager CommunicationUnitManagerEthernet { get; set; }

        /// <summary>
        /// Gets or sets the manager of the communication units reached over USB, or null.
        /// </summary>
        public ICommunicationUnitManager CommunicationUnitManagerUsb { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the application runs as a service.
        /// </summary>
        public bool IsService { get; set; }

        /// <summary>
        /// Gets or sets the name of the manufacturer.
        /// </summary>
        public string Manufacturer { get; set; }

        /// <summary>
        /// Gets or sets the handler that shows the progress items, or null.
        /// </summary>
        public IProgressHandler ProgressHandler { get; set; }

        /// <summary>
        /// Gets or sets the service the application runs as, or null.
        /// </summary>
        public IService Service { get; set; }

        /// <summary>
        /// Gets or sets the handler that lists the running tasks, or null.
        /// </summary>
        public ITaskHandler TaskHandler { get; set; }

        /// <summary>
        /// Gets or sets the user interface of the application.
        /// </summary>
        public IUIHost UserInterface { get; set; }

        /// <summary>
        /// The base host watches no registry keys.
        /// </summary>
        /// <param name="registryHive">The hive of the key.</param>
        /// <param name="subkey">The path of the key below the hive.</param>
        /// <returns>Never returns.</returns>
        /// <exception cref="NotSupportedException">Always.</exception>
        public IRegistryMonitor CreateRegistryMonitor(RegistryHive registryHive, string subkey)
        {
            throw new NotSupportedException("The base host does not watch the registry.");
        }

        /// <summary>
        /// Lets go of the user interface and the handlers.
        /// </summary>
        public void Dispose()
        {
            this.UserInterface = null;
            this.ProgressHandler = null;
            this.TaskHandler = null;
            this.Service = null;
            this.CommunicationUnitManagerEthernet = null;
            this.CommunicationUnitManagerUsb = null;
        }
    }
}
