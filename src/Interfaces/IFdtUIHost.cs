namespace LANLAVAN.BRAMENO.Fdt
{
    using System;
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
    }
}
