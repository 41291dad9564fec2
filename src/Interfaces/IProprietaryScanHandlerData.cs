using System;
using OEMFDTContainer.Runtime;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// A proprietary scan request and its answer.
    /// </summary>
    [CLSCompliant(false)]
    public interface IProprietaryScanHandlerData
    {
        /// <summary>
        /// Gets the id of the DTM that scanned.
        /// </summary>
        string DtmId { get; }

        /// <summary>
        /// Gets the protocol id.
        /// </summary>
        string ProtocolId { get; }

        /// <summary>
        /// Gets or sets the answer.
        /// </summary>
        string ScanResponse { get; set; }

        /// <summary>
        /// Gets or sets whether the answer is final.
        /// </summary>
        ResultState ScanResultState { get; set; }

        /// <summary>
        /// Gets the callback of the final answer.
        /// </summary>
        DTMScanResultHandler DtmScanResultHandlerFinished { get; }

        /// <summary>
        /// Gets the callback of a progress answer.
        /// </summary>
        DTMScanResultHandler DtmScanResultHandlerProgress { get; }

        /// <summary>
        /// Gets the host.
        /// </summary>
        IFdtContainerHost Host { get; }
    }
}
