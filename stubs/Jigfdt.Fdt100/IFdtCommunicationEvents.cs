// Stand-in for the FDT 1.2 callbacks of a communication channel.
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The answers of a communication channel.
    /// </summary>
    public interface IFdtCommunicationEvents
    {
        /// <summary>The connection was aborted.</summary>
        void OnAbort(string communicationReference);

        /// <summary>The answer to a connect request.</summary>
        void OnConnectResponse(string invokeId, string response);

        /// <summary>The answer to a disconnect request.</summary>
        void OnDisconnectResponse(string invokeId, string response);

        /// <summary>The answer to a transaction request.</summary>
        void OnTransactionResponse(string invokeId, string response);
    }
}
