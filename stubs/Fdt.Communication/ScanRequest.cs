// Stand-in for the FDT 2.0 request to scan a channel for a protocol.
using System;

namespace Fdt.Communication
{
    /// <summary>
    /// A request to scan a channel.
    /// </summary>
    public class ScanRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScanRequest"/> class.
        /// </summary>
        /// <param name="protocolId">The protocol to scan for.</param>
        /// <param name="scanMode">The scan mode.</param>
        public ScanRequest(Guid protocolId, ScanMode scanMode)
        {
            this.ProtocolId = protocolId;
            this.ScanMode = scanMode;
        }

        /// <summary>Gets the protocol to scan for.</summary>
        public Guid ProtocolId { get; private set; }

        /// <summary>Gets the scan mode.</summary>
        public ScanMode ScanMode { get; private set; }
    }
}
