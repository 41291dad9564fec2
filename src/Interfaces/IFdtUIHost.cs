namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
    using System.Collections.ObjectModel;
    using LANLAVAN.BRAMENO.UI;
    using OEMFDTContainer.Runtime.Callbacks;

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
    }
}
