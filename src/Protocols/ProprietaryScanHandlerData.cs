using System;
using OEMFDTContainer.Runtime;

namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    /// <summary>
    /// This class holds all data that is necessary for the proprietary scanner 
    /// to handle the scan result a single dtm can return.
    /// </summary>
    [CLSCompliant(false)]
    public class ProprietaryScanHandlerData : IProprietaryScanHandlerData
    {
        /// <summary>
        /// The dtm id.
        /// </summary>
        private string dtmId;

        /// <summary>
        /// Handler method delegate, called when the dtm is done with scanning.
        /// </summary>
        private DTMScanResultHandler dtmScanResultHandlerFinished;

        /// <summary>
        /// Handler method delegate, called to report scan progress.
        /// </summary>
        private DTMScanResultHandler dtmScanResultHandlerProgress;

        /// <summary>
        /// The instance of the container.
        /// </summary>
        private IFdtContainerHost host;

        /// <summary>
        /// The protocol id.
        /// </summary>
        private string protocolId;

        /// <summary>
        /// Scan response of the proprietary scanner, contains the response string.
        /// </summary>
        private string scanResponse;

        /// <summary>
        /// Indicates the state of the scan result.
        /// </summary>
        private ResultState scanResultState;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProprietaryScanHandlerData"/> class.
        /// </summary>
        /// <param name="protocolId">The protocol id.</param>
        /// <param name="dtmScanResultHandlerProgress">The dtm scan result handler progress.</param>
        /// <param name="dtmScanResultHandlerFinished">The dtm scan result handler finished.</param>
        /// <param name="dtmId">The dtm id.</param>
        /// <param name="host">The host.</param>
        public ProprietaryScanHandlerData(string protocolId, DTMScanResultHandler dtmScanResultHandlerProgress, DTMScanResultHandler dtmScanResultHandlerFinished, string dtmId, IFdtContainerHost host)
        {
            // Nothing is validated, so any argument, including either handler or the host, may be
            // null and is stored as given. Callers must check a handler for null before invoking
            // it.
            ProtocolId = protocolId;
            DtmScanResultHandlerProgress = dtmScanResultHandlerProgress;
            DtmScanResultHandlerFinished = dtmScanResultHandlerFinished;
            DtmId = dtmId;
            Host = host;
        }

        /// <summary>
        /// Gets the dtm id.
        /// </summary>
        /// <value>
        /// The dtm id.
        /// </value>
        public string DtmId
        {
            get { return this.dtmId; }
            // Private setter: the id, handlers, host and protocol id are fixed once the
            // constructor has run. Only ScanResponse and ScanResultState can change afterwards.
            private set { this.dtmId = value; }
        }

        /// <summary>
        /// Gets the dtm scan result handler finished.
        /// </summary>
        /// <value>
        /// The dtm scan result handler finished.
        /// </value>
        public DTMScanResultHandler DtmScanResultHandlerFinished
        {
            get { return this.dtmScanResultHandlerFinished; }
            private set { this.dtmScanResultHandlerFinished = value; }
        }

        /// <summary>
        /// Gets the dtm scan result handler progress.
        /// </summary>
        /// <value>
        /// The dtm scan result handler progress.
        /// </value>
        public DTMScanResultHandler DtmScanResultHandlerProgress
        {
            get { return this.dtmScanResultHandlerProgress; }
            private set { this.dtmScanResultHandlerProgress = value; }
        }

        /// <summary>
        /// Gets the host.
        /// </summary>
        /// <value>
        /// The host.
        /// </value>
        public IFdtContainerHost Host
        {
            get { return this.host; }
            private set { this.host = value; }
        }

        /// <summary>
        /// Gets the protocol id.
        /// </summary>
        /// <value>
        /// The protocol id.
        /// </value>
        public string ProtocolId
        {
            get { return this.protocolId; }
            private set { this.protocolId = value; }
        }

        /// <summary>
        /// Gets or sets the scan response.
        /// </summary>
        /// <value>
        /// The scan response.
        /// </value>
        public string ScanResponse
        {
            // Null until the scanner assigns a response, so readers must allow for a missing
            // response.
            get { return this.scanResponse; }
            set { this.scanResponse = value; }
        }

        /// <summary>
        /// Gets or sets the state of the scan result.
        /// </summary>
        /// <value>
        /// The state of the scan result.
        /// </value>
        public ResultState ScanResultState
        {
            // Starts at the default (zero) value of ResultState until a result is stored.
            get { return this.scanResultState; }
            set { this.scanResultState = value; }
        }
    }
}
