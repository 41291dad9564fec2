using System;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// A proprietary scan request and its answer.
    /// </summary>
    [CLSCompliant(false)]
    public interface IProprietaryScanHandlerData
    {
        /// <summary>
        /// Gets the protocol id.
        /// </summary>
        string ProtocolId { get; }

        /// <summary>
        /// Gets or sets the answer.
        /// </summary>
        string ScanResponse { get; set; }

        /// <summary>
        /// Gets the host.
        /// </summary>
        IFdtContainerHost Host { get; }
    }
}
