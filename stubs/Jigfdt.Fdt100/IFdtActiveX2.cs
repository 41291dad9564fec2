// Stand-in for the FDT 1.2 frame interface that opens and closes channel and dialog user interfaces.
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 frame interface that opens and closes channel and dialog user interfaces.
    /// </summary>
    public interface IFdtActiveX2
    {
        /// <summary>Called by a DTM: CloseChannelActiveXControlRequest.</summary>
        bool CloseChannelActiveXControlRequest(string invokeId);

        /// <summary>Called by a DTM: OpenChannelActiveXControlRequest.</summary>
        bool OpenChannelActiveXControlRequest(string channelPath, string functionCall);

        /// <summary>Called by a DTM: OpenDialogActiveXControlRequest.</summary>
        bool OpenDialogActiveXControlRequest(string systemTag, string functionCall);

        /// <summary>Called by a DTM: OpenDialogChannelActiveXControlRequest.</summary>
        bool OpenDialogChannelActiveXControlRequest(string channelPath, string functionCall);
    }
}
