using OEMFDTContainer.Runtime;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    /// <summary>
    /// Implements the <see cref="IProprietaryScanHandler"/> interface.
    /// </summary>
    [CLSCompliant(false)]
    public class ProprietaryScanHandler : IProprietaryScanHandler
    {
        /// <summary>
        /// Pending requests keyed by the upper-cased invoke id. Both methods lock this dictionary
        /// before reading or changing it.
        /// </summary>
        private readonly Dictionary<string, ProprietaryScanHandlerData> scanRequests = new Dictionary<string, ProprietaryScanHandlerData>();

        /// <summary>
        /// Handles the scan response.
        /// </summary>
        /// <param name="invokeId">Unique id of the scan request.</param>
        /// <param name="response">Scan response.</param>
        /// <param name="isIDtmScanEvent">if set to true response is an SimpleScanResult as result of an IDtmScanEvent.</param>
        /// <param name="finalResult">if set to true exactly one result is expected.</param>
        /// <returns>True if action finished successful, otherwise false.</returns>
        /// <exception cref="System.ArgumentNullException">invokeId is null.</exception>
        public bool HandleOnScanResponse(string invokeId, string response, bool isIDtmScanEvent, bool finalResult)
        {
            if (invokeId == null)
            {
                throw new ArgumentNullException("invokeId");
            }

            lock (this.scanRequests)
            {
                // normlize to maek sure to have working code independent from .net 
                var invokeIdNormalized = invokeId.ToUpperInvariant();
                if (this.scanRequests.ContainsKey(invokeIdNormalized))
                {
                    var scanInfo = this.scanRequests[invokeIdNormalized];
                    // The entry is removed on the final response only, so a later response
                    // for the same id returns false unless the request is registered again.
                    if (finalResult)
                    {
                        this.scanRequests.Remove(invokeIdNormalized);
                    }

                    scanInfo.ScanResultState = finalResult ? ResultState.FINISHED : ResultState.PROGRESS;
                    scanInfo.ScanResponse = response;

                    if (finalResult)
                    {
                        // Handlers run while the lock is held. A call back into this object on the
                        // same thread re-enters the lock, but another thread waits until the
                        // handler returns.
                        scanInfo.DtmScanResultHandlerFinished (scanInfo, scanInfo.DtmId, null);       
                    }
                    else
                    {
                        scanInfo.DtmScanResultHandlerProgress (scanInfo, scanInfo.DtmId, null);
                    }

                     return true;
                }

                // An unknown or already answered id calls no handler.
                return false;
            }
        }

        /// <summary>
        /// Handles an scan response.
        /// </summary>
        /// <param name="invokeId">Unique id of the scan request.</param>
        /// <param name="dtmId">The dtm id.</param>
        /// <param name="protocolId">The protocol id.</param>
        /// <param name="dtmScanResultHandlerProgress">DtmScanResultHandlerProgress handler.</param>
        /// <param name="dtmScanResultHandlerFinished">DtmScanResultHandlerFinished handler.</param>
        /// <param name="host">FDT container host.</param>
        /// <exception cref="System.ArgumentNullException">invokeId is null.</exception>
        public void HandleScanResponse(string invokeId, string dtmId, string protocolId, DTMScanResultHandler dtmScanResultHandlerProgress, DTMScanResultHandler dtmScanResultHandlerFinished, IFdtContainerHost host)
        {
            if (invokeId == null)
            {
                throw new ArgumentNullException("invokeId");
            }

            lock (this.scanRequests)
            {
                // Add throws ArgumentException if the same id, ignoring case, is already pending.
                // Upper-casing here and on lookup makes the match case-insensitive.
                var scnaData = new ProprietaryScanHandlerData(protocolId, dtmScanResultHandlerProgress, dtmScanResultHandlerFinished, dtmId, host);
                
                // differences in .NET Framework x.x and 4.0, https://msdn.microsoft.com/en-us/library/bwabdf9z(v=vs.110).aspx
                this.scanRequests.Add(invokeId.ToUpperInvariant(), scnaData);
            }
        }
    }
}
