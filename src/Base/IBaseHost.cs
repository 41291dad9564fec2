namespace LANLAVAN.BRAMENO
{
    /// <summary>
    /// The host an application embeds the module in: its names, its task handler and its user interface.
    /// </summary>
    public interface IBaseHost
    {
        /// <summary>
        /// Gets the name of the application; part of the configuration folder path.
        /// </summary>
        string ApplicationName { get; }

        /// <summary>
        /// Gets the name of the manufacturer of the application; part of the configuration folder path.
        /// </summary>
        string Manufacturer { get; }

        /// <summary>
        /// Gets the handler that lists the running tasks.
        /// </summary>
        ITaskHandler TaskHandler { get; }

        /// <summary>
        /// Gets the user interface that shows messages and dialogs.
        /// </summary>
        UI.IUIHost UserInterface { get; }
    }
}
