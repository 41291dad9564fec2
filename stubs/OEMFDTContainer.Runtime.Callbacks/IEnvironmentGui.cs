// Stand-in for the FDT container runtime's user interface callback (OEMFDTContainer.Runtime.Callbacks.IEnvironmentGui).
namespace OEMFDTContainer.Runtime.Callbacks
{
    using global::Fdt.Dtm.Ui;
    using global::Fdt.Frame.Ui;

    /// <summary>The user interface the frame gives the runtime and its DTMs.</summary>
    public interface IEnvironmentGui
    {
        /// <summary>Gets the caption of a window.</summary>
        string GetWindowCaption(string dtmId, string defaultCaption, bool defaultCaptionIsApplicationId);

        /// <summary>Tells that a user interface function could not be closed.</summary>
        bool NotifyUiFunctionFailedToClose(string dtmId, UiFunction uiFunction, string dtmTag, bool unexpectedError);

        /// <summary>Opens a dialog.</summary>
        IEnvironmentDialog OpenDialog(string dtmId, string caption, bool captionIsApplicationId, bool sizable, IEnvironmentWindowCallback callback);

        /// <summary>Opens a window.</summary>
        IEnvironmentWindow OpenWindow(string dtmId, string caption, string functionId, bool isDefaultOfflineWindow, bool isDefaultOnlineWindow, bool captionIsApplicationId, bool sizable, IEnvironmentWindowCallback callback);

        /// <summary>Shows a message.</summary>
        DTMDialog.ResultMessageEnum ShowDialog(string dtmId, string text, string caption, DTMDialog.MessageButtonsEnum buttons, DTMDialog.MessageTypeEnum icon, DTMDialog.DefaultMessageButtonsEnum defaultButton, string helpFile, string helpContext);

        /// <summary>Shows a progress.</summary>
        IProgressUi ShowProgress(string dtmId, string caption, CancelEventHandler cancelCallback);
    }
}
