// Stand-in for the FDT 1.2 communication interface of a channel.
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 communication of a channel: requests whose answers come back through
    /// <see cref="IFdtCommunicationEvents"/> with the same invoke id.
    /// </summary>
    public interface IFdtCommunication
    {
        /// <summary>Connects to a device.</summary>
        bool ConnectRequest(IFdtCommunicationEvents callback, string invokeId, string protocolId, string request);

        /// <summary>Disconnects from a device.</summary>
        bool DisconnectRequest(string invokeId, string request);

        /// <summary>Sends a request to a connected device.</summary>
        bool TransactionRequest(string invokeId, string request);
    }
}
