// Stand-in for the FDT container runtime's message dialog definitions (OEMFDTContainer.Runtime.Callbacks.DTMDialog).
namespace OEMFDTContainer.Runtime.Callbacks
{
    /// <summary>Holds the enumerations of a DTM message dialog.</summary>
    public static class DTMDialog
    {
        /// <summary>The buttons of a message.</summary>
        public enum MessageButtonsEnum
        {
            /// <summary>OK.</summary>
            OK,

            /// <summary>OK and Cancel.</summary>
            OKCancel,

            /// <summary>Abort, Retry and Ignore.</summary>
            AbortRetryIgnore,

            /// <summary>Yes, No and Cancel.</summary>
            YesNoCancel,

            /// <summary>Yes and No.</summary>
            YesNo,

            /// <summary>Retry and Cancel.</summary>
            RetryCancel,
        }

        /// <summary>The icon of a message.</summary>
        public enum MessageTypeEnum
        {
            /// <summary>No icon.</summary>
            NoIcon,

            /// <summary>Error.</summary>
            Error,

            /// <summary>Question.</summary>
            Question,

            /// <summary>Warning.</summary>
            Warning,
        }

        /// <summary>The default button of a message.</summary>
        public enum DefaultMessageButtonsEnum
        {
            /// <summary>The first button.</summary>
            FirstButton,

            /// <summary>OK.</summary>
            OK,

            /// <summary>Cancel.</summary>
            Cancel,

            /// <summary>Yes.</summary>
            Yes,

            /// <summary>No.</summary>
            No,

            /// <summary>Abort.</summary>
            Abort,

            /// <summary>Retry.</summary>
            Retry,

            /// <summary>Ignore.</summary>
            Ignore,
        }

        /// <summary>The answer to a message.</summary>
        public enum ResultMessageEnum
        {
            /// <summary>No answer.</summary>
            Nothing,

            /// <summary>OK.</summary>
            OK,

            /// <summary>Cancel.</summary>
            Cancel,

            /// <summary>Abort.</summary>
            Abort,

            /// <summary>Retry.</summary>
            Retry,

            /// <summary>Ignore.</summary>
            Ignore,

            /// <summary>Yes.</summary>
            Yes,

            /// <summary>No.</summary>
            No,
        }
    }
}
