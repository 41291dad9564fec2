namespace LANLAVAN.BRAMENO
{
    using System;
    using LANLAVAN.BRAMENO.UI;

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
        /// Gets or sets the name of the manufacturer; it names the folder above the application's configuration folder.
        /// </summary>
        string Manufacturer { get; set; }

        /// <summary>
        /// Gets or sets the handler that shows the progress items.
        /// </summary>
        IProgressHandler ProgressHandler { get; set; }

        /// <summary>
        /// Gets the handler that lists the running tasks.
        /// </summary>
        ITaskHandler TaskHandler { get; }

        /// <summary>
        /// Gets or sets the user interface of the application.
        /// </summary>
        UI.IUIHost UserInterface { get; set; }
    }
}
