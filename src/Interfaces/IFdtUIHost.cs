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
        /// Asks the user to select one device type.
        /// </summary>
        /// <param name="text">The question.</param>
        /// <param name="dtmDeviceTypes">The device types to choose from.</param>
        /// <param name="buttons">The buttons.</param>
        /// <param name="defaultButton">The default button.</param>
        /// <returns>The answer and the selected device type.</returns>
        SelectSingleDtmDeviceTypeResult SelectSingleDtmDeviceType(string text, ReadOnlyCollection<IDtmDeviceTypeInfo> dtmDeviceTypes, MessageButton buttons, DefaultMessageButton defaultButton);
    }
}
