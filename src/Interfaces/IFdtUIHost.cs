namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Collections.ObjectModel;
    using LANLAVAN.BRAMENO.UI;
    using OEMFDTContainer.Runtime.Callbacks;
    using System.IO;

    /// <summary>
    /// The container's own user interface: DTM windows and the container's questions.
    /// </summary>
    [CLSCompliant(false)]
    public interface IFdtUIHost
    {
        /// <summary>
        /// Asks whether the restored data set of a DTM is to be downloaded to the device.
        /// </summary>
        /// <param name="fdtNetworkTopologyNodeDtm">The DTM node.</param>
        /// <returns>The answer.</returns>
        ResultMessage AskForDownloadAfterRestoreDtmData(IFdtNetworkTopologyNodeDtm fdtNetworkTopologyNodeDtm);

        /// <summary>
        /// Opens a dialog for a DTM.
        /// </summary>
        /// <returns>The dialog.</returns>
        IEnvironmentDialog OpenDialog(string dtmId, string caption, bool captionIsApplicationId, bool sizable, IEnvironmentWindowCallback callback);

        /// <summary>
        /// Opens a window for a DTM.
        /// </summary>
        /// <returns>The window.</returns>
        IEnvironmentWindow OpenWindow(string dtmId, string caption, string functionId, bool isDefaultOfflineWindow, bool isDefaultOnlineWindow, bool captionIsApplicationId, bool sizable, IEnvironmentWindowCallback callback);

        /// <summary>
        /// Asks the user to choose one DTM device type.
        /// </summary>
        /// <param name="title">The title of the question.</param>
        /// <param name="dtmDeviceTypes">The device types to choose from.</param>
        /// <param name="buttons">The buttons offered.</param>
        /// <param name="defaultButton">The preselected button.</param>
        /// <returns>The button the user chose and the chosen device type.</returns>
        SelectSingleDtmDeviceTypeResult SelectSingleDtmDeviceType(string title, ReadOnlyCollection<IDtmDeviceTypeInfo> dtmDeviceTypes, MessageButton buttons, DefaultMessageButton defaultButton = DefaultMessageButton.Default);

        /// <summary>
        /// Asks the user to choose the reports to print for a node.
        /// </summary>
        /// <param name="title">The title of the question.</param>
        /// <param name="printNode">The node printed.</param>
        /// <param name="allReports">The reports to choose from.</param>
        /// <param name="preselectedReports">The reports chosen at first.</param>
        /// <param name="buttons">The buttons offered.</param>
        /// <param name="defaultButton">The preselected button.</param>
        /// <returns>The button the user chose and the chosen reports.</returns>
        SelectMultipleReportsResult SelectReports(string title, IPrintNode printNode, ReadOnlyCollection<global::Fdt.Dtm.Reporting.ReportItem> allReports, ReadOnlyCollection<global::Fdt.Dtm.Reporting.ReportItem> preselectedReports, MessageButton buttons, DefaultMessageButton defaultButton);

        /// <summary>
        /// Locks the application against user input while a task runs.
        /// </summary>
        /// <param name="message">The message shown meanwhile, or null.</param>
        /// <returns>The key to unlock with.</returns>
        Guid LockApplication(string message);

        /// <summary>
        /// Unlocks the application.
        /// </summary>
        /// <param name="lockId">The key <see cref="LockApplication(string)"/> returned.</param>
        void UnlockApplication(Guid lockId);

        /// <summary>
        /// Shows or prints a finished print document.
        /// </summary>
        /// <param name="html">The document as HTML.</param>
        void ProcessPrintOutput(string html);

        /// <summary>
        /// Asks whether the data set is to be saved although the upload before saving failed.
        /// </summary>
        /// <returns>The answer.</returns>
        ResultMessage AskForSaveAnywayAlthoughUploadHasFailed();

        /// <summary>
        /// Asks whether the data set is to be uploaded from the device before it is saved.
        /// </summary>
        /// <param name="dtmNode">The node of the DTM.</param>
        /// <returns>The answer.</returns>
        ResultMessage AskForUploadBeforeSavingDtmData(IFdtNetworkTopologyNodeDtm dtmNode);

        /// <summary>
        /// Closes the window that shows the user interfaces of a DTM.
        /// </summary>
        /// <param name="dtmNode">The node of the DTM.</param>
        void CloseDtmHost(IFdtNetworkTopologyNodeDtm dtmNode);

        /// <summary>
        /// Asks for a stored data set that fits a DTM.
        /// </summary>
        /// <param name="initialDirectory">The folder shown first.</param>
        /// <param name="filterParameter">What the files must fit.</param>
        /// <param name="fileCompareService">The service that tells whether a file fits.</param>
        /// <returns>The answer and the chosen file.</returns>
        FileDialogResult DisplayFcDtmFileBrowserDialog(DirectoryInfo initialDirectory, FcDtmFilterParameter filterParameter, IFcDtmFileCompareService fileCompareService);

        /// <summary>
        /// Asks for the file to save to.
        /// </summary>
        /// <param name="initialDirectory">The folder shown first.</param>
        /// <param name="fileName">The proposed file name.</param>
        /// <param name="defaultExtension">The extension added when none is given.</param>
        /// <param name="filter">The file types offered.</param>
        /// <returns>The answer and the chosen file.</returns>
        FileDialogResult DisplaySaveFileDialog(DirectoryInfo initialDirectory, string fileName, string defaultExtension, string filter);

        /// <summary>
        /// Lets the user choose and restore a stored data set of a DTM.
        /// </summary>
        /// <param name="initialDirectory">The folder shown first.</param>
        /// <param name="filterParameter">What the files must fit.</param>
        /// <param name="dtmNode">The node of the DTM.</param>
        /// <returns>True when a data set was restored.</returns>
        bool HandleRestoreCommand(DirectoryInfo initialDirectory, FcDtmFilterParameter filterParameter, IFdtNetworkTopologyNodeDtm dtmNode);

        /// <summary>
        /// Blocks the user interface while an operation runs, with a given lock id.
        /// </summary>
        /// <param name="text">The text shown.</param>
        /// <param name="lockId">The id of the lock.</param>
        /// <returns>The id of the lock.</returns>
        Guid LockApplication(string text, Guid lockId);

        /// <summary>
        /// Opens the window that shows the user interfaces of a DTM.
        /// </summary>
        /// <param name="dtmNode">The node of the DTM.</param>
        void OpenDtmHost(IFdtNetworkTopologyNodeDtm dtmNode);

        /// <summary>
        /// Asks the user to select communication channels.
        /// </summary>
        /// <param name="text">The question.</param>
        /// <param name="commChannels">The channels to choose from.</param>
        /// <param name="preselectedCommChannels">The channels selected at first.</param>
        /// <param name="buttons">The buttons.</param>
        /// <param name="defaultButton">The default button.</param>
        /// <returns>The answer and the selected channels.</returns>
        SelectMultipleCommChannelResult SelectCommChannels(string text, ReadOnlyCollection<IFdtNetworkTopologyNodeCommChannel> commChannels, ReadOnlyCollection<IFdtNetworkTopologyNodeCommChannel> preselectedCommChannels, MessageButton buttons, DefaultMessageButton defaultButton);

        /// <summary>
        /// Asks the user to select one communication channel.
        /// </summary>
        /// <param name="text">The question.</param>
        /// <param name="commChannels">The channels to choose from.</param>
        /// <param name="buttons">The buttons.</param>
        /// <param name="defaultButton">The default button.</param>
        /// <returns>The answer and the selected channel.</returns>
        SelectSingleCommChannelResult SelectSingleCommChannel(string text, ReadOnlyCollection<IFdtNetworkTopologyNodeCommChannel> commChannels, MessageButton buttons, DefaultMessageButton defaultButton);

        /// <summary>
        /// Shows the result of a finished scan and lets the user choose the action for each found device.
        /// </summary>
        /// <param name="scanTaskItem">The finished scan.</param>
        void ProcessScanResult(IScanTaskItem scanTaskItem);
    }
}
