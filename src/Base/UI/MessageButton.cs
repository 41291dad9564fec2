namespace LANLAVAN.BRAMENO.UI
{
    /// <summary>
    /// The buttons of a message; members spelled in several ways are equal.
    /// </summary>
    public enum MessageButton
    {
        /// <summary>OK.</summary>
        OK,

        /// <summary>OK (other spelling).</summary>
        Ok = OK,

        /// <summary>OK and Cancel.</summary>
        OkCancel,

        /// <summary>OK and Cancel (other spelling).</summary>
        OKCancel = OkCancel,

        /// <summary>Abort, Retry and Ignore.</summary>
        AbortRetryIgnore,

        /// <summary>Yes, No and Cancel.</summary>
        YesNoCancel,

        /// <summary>Yes and No.</summary>
        YesNo,

        /// <summary>Retry and Cancel.</summary>
        RetryCancel,
    }
}
