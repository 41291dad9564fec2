using System;
using OEMFDTContainer.Runtime;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// Matches proprietary scan answers to the scan requests that wait for them.
    /// </summary>
    [CLSCompliant(false)]
    public interface IProprietaryScanHandler
    {
        /// <summary>
        /// Hands a scan answer to the request of the invoke id; returns whether there was one.
        /// </summary>
        bool HandleOnScanResponse(string invokeId, string response, bool isIDtmScanEvent, bool finalResult);

        /// <summary>
        /// Registers a scan request that waits for its answer.
        /// </summary>
        void HandleScanResponse(string invokeId, string dtmId, string protocolId, DTMScanResultHandler dtmScanResultHandlerProgress, DTMScanResultHandler dtmScanResultHandlerFinished, IFdtContainerHost host);
    }
}
