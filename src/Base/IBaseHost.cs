namespace LANLAVAN.BRAMENO
{
    using System;
    using LANLAVAN.BRAMENO.UI;
    using Microsoft.Win32;

    /// <summary>
    /// The application that hosts a module: its names, its user interface, its task handler and its progress display.
    /// </summary>
    public interface IBaseHost : IDisposable
    {
        /// <summary>
        /// Gets or sets the name of the application; it names the application's configuration folder.
        /// </summary>
        string ApplicationName { get; set; }

        /// <summary>
        /// Gets or sets the manager of the communication units reached over Ethernet.
        /// </summary>
        ICommunicationUnitManager CommunicationUnitManagerEthernet { get; set; }

        /// <summary>
        /// Gets or sets the manager of the communication units reached over USB.
        /// </summary>
        ICommunicationUnitManager CommunicationUnitManagerUsb { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the application runs as a service (no user at the screen).
        /// </summary>
        bool IsService { get; set; }

        /// <summary>
        /// Gets or sets the name of the manufacturer; it names the folder above the application's configuration folder.
        /// </summary>
        string Manufacturer { get; set; }

        /// <summary>
        /// Gets or sets the handler that shows the progress items.
        /// </summary>
        IProgressHandler ProgressHandler { get; set; }

        /// <summary>
        /// Gets or sets the service the application runs as, or null.
        /// </summary>
        IService Service { get; set; }

        /// <summary>
        /// Gets or sets the handler that lists the running tasks.
        /// </summary>
        ITaskHandler TaskHandler { get; set; }

        /// <summary>
        /// Gets or sets the user interface of the application.
        /// </summary>
        UI.IUIHost UserInterface { get; set; }

        /// <summary>
        /// Creates a monitor that watches a registry key.
        /// </summary>
        /// <param name="registryHive">The hive of the key.</param>
        /// <param name="subkey">The path of the key below the hive.</param>
        /// <returns>The monitor; disposing it ends the watch.</returns>
        IRegistryMonitor CreateRegistryMonitor(RegistryHive registryHive, string subkey);
    }
}
