// Stand-in for the FDT 1.2 callback of a connect answer with the parent's information.
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The answer to a connect request with the parent's information.
    /// </summary>
    public interface IFdtCommunicationEvents2
    {
        /// <summary>The answer to a connect request.</summary>
        void OnConnectResponse2(string invokeId, string parentInformation, string response);
    }
}
