// Stand-in for the FDT 1.2 second container interface for DTM user interfaces (Jigfdt.Fdt100.IFdtActiveX2).
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 second container interface for DTM user interfaces.
    /// </summary>
    public interface IFdtActiveX2
    {
        /// <summary>CloseChannelActiveXControlRequest.</summary>
        bool CloseChannelActiveXControlRequest(string invokeId);

        /// <summary>OpenChannelActiveXControlRequest.</summary>
        bool OpenChannelActiveXControlRequest(string channelPath, string functionCall);

        /// <summary>OpenDialogActiveXControlRequest.</summary>
        bool OpenDialogActiveXControlRequest(string systemTag, string functionCall);

        /// <summary>OpenDialogChannelActiveXControlRequest.</summary>
        bool OpenDialogChannelActiveXControlRequest(string channelPath, string functionCall);
    }
}
