namespace LANLAVAN.BRAMENO.UI
{
    /// <summary>
    /// The answer to a message; members spelled in several ways are equal.
    /// </summary>
    public enum ResultMessage
    {
        /// <summary>No answer.</summary>
        Nothing,

        /// <summary>OK.</summary>
        Ok,

        /// <summary>OK (other spelling).</summary>
        OK = Ok,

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

        /// <summary>Open (a custom button).</summary>
        Open,

        /// <summary>Save (a custom button).</summary>
        Save,

        /// <summary>Upload from the device (a custom button).</summary>
        UploadFromDevice,
    }
}
