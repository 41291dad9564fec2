using System;
using System.Collections.Generic;
using LANLAVAN.BRAMENO.Fdt.DefaultContext;

namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    /// <summary>
    ///  Registry for the IProtocolHandler instances.
    /// </summary>
    [CLSCompliant(false)]
    public class ProtocolHandlerRegistry : IProtocolHandlerRegistry
    {
        #region Fields
        /// <summary>
        /// Keys are always upper-cased protocol IDs, making lookups case-insensitive. Every access
        /// is locked on this dictionary, because scan responses can arrive on other threads.
        /// </summary>
        private readonly Dictionary<string, IProtocolHandler> protocolHandlerDictionary = new Dictionary<string, IProtocolHandler>();
        #endregion

        #region Constructor
        /// <summary>
        ///  Initializes a new instance of the ProtocolHandlerRegistry class.
        /// </summary>
        public ProtocolHandlerRegistry()
        {
            // Each registration replaces any earlier handler with the same ID, so if two of these
            // share an ID, the later one wins.
            RegisterProtocolHandler(new ProtocolHandlerHart());
            RegisterProtocolHandler(new ProtocolHandlerProfibusDpv1());
            RegisterProtocolHandler(new ProtocolHandlerProfibusDpv0());
            RegisterProtocolHandler(new ProtocolHandlerIs1Bus());
            // Only handlers given a ProprietaryScanHandler take part in scan-response dispatch;
            // the others are skipped there.
            RegisterProtocolHandler(new ProtocolHandlerSfg500 { ProprietaryScanHandler = new ProprietaryScanHandler() });
            RegisterProtocolHandler(new ProtocolHandlerPcp { ProprietaryScanHandler = new ProprietaryScanHandler() });
            RegisterProtocolHandler(new ProtocolHandlerIpc { ProprietaryScanHandler = new ProprietaryScanHandler() });
            RegisterProtocolHandler(new ProtocolHandlerIss { ProprietaryScanHandler = new ProprietaryScanHandler() });
            RegisterProtocolHandler(new ProtocolHandlerFfH1 { ProprietaryScanHandler = new ProprietaryScanHandler() });
            RegisterProtocolHandler(new ProtocolHandlerFfHse { ProprietaryScanHandler = new ProprietaryScanHandler() });
            RegisterProtocolHandler(new ProtocolHandlerCdi { ProprietaryScanHandler = new ProprietaryScanHandler() });
            RegisterProtocolHandler(new ProtocolHandlerCdiUsb { ProprietaryScanHandler = new ProprietaryScanHandler() });
            RegisterProtocolHandler(new ProtocolHandlerCdiEthernet { ProprietaryScanHandler = new ProprietaryScanHandler() });
            RegisterProtocolHandler(new ProtocolHandlerModbusOverSerial());


            // Get notified on external scans as well.
            FdtContainerDecoratorInterceptor.ScanResponseHandler += HandleOnScanResponse;
        }
        #endregion

        #region Implementation of IProtocolHandlerRegistry

        /// <summary>
        ///  Gets the IProtocolHandler instance for the specified protocol ID.
        /// </summary>
        /// <param name="protocolId">
        ///  Device available external protocol.
        /// </param>
        /// <returns>
        ///  The IProtocolHandler instance for the specified protocol ID or null if no IProtocolHandler
        ///  for this protocol ID is available.
        /// </returns>
        public IProtocolHandler GetProtocolHandlerByProtocolId(string protocolId)
        {
            if (protocolId == null)
            {
                throw new ArgumentNullException("protocolId");
            }

            string key = protocolId.ToUpperInvariant();
            lock (protocolHandlerDictionary)
            {
                if (!protocolHandlerDictionary.ContainsKey(key))
                {
                    // An unknown ID gets a fallback handler that stays registered, so later calls
                    // return the same instance. A null return can only happen if that handler
                    // reports an ID that upper-cases to something other than this key.
                    RegisterProtocolHandler(new ProtocolHandlerUnknown(key));
                }
                // This check is repeated rather than assumed, because the fallback handler is
                // stored under its own ProtocolId, not under this key.
                if (protocolHandlerDictionary.ContainsKey(key))
                {
                    return protocolHandlerDictionary[key];
                }
                return null;
            }
        }

        /// <summary>
        ///  Registers a protocol handler.
        /// </summary>
        /// <param name="protocolHandler">
        ///  ProtocolHandlerBase instance to be registered.
        /// </param>
        public void RegisterProtocolHandler(IProtocolHandler protocolHandler)
        {
            if (protocolHandler == null)
            {
                throw new ArgumentNullException("protocolHandler");
            }

            // Remove-then-add makes registration an overwrite: a duplicate ID replaces the
            // existing handler instead of throwing.
            string key = protocolHandler.ProtocolId.ToUpperInvariant();
            lock (protocolHandlerDictionary)
            {
                if (protocolHandlerDictionary.ContainsKey(key))
                {
                    protocolHandlerDictionary.Remove(key);
                }
                protocolHandlerDictionary.Add(key, protocolHandler);
            }
        }

        /// <summary>
        ///  Removes a protocol handler.
        /// </summary>
        /// <param name="protocolHandler">
        ///  ProtocolHandlerBase instance to be removed.
        /// </param>
        public void RemoveProtocolHandler(IProtocolHandler protocolHandler)
        {
            if (protocolHandler == null)
            {
                throw new ArgumentNullException("protocolHandler");
            }
            // This removes whatever handler is stored under this ID, even if it is a different
            // instance from the one passed in.
            RemoveProtocolHandler(protocolHandler.ProtocolId);
        }

        /// <summary>
        ///  Removes a protocol handler.
        /// </summary>
        /// <param name="protocolId">
        ///  Device available external protocol.
        /// </param>
        public void RemoveProtocolHandler(string protocolId)
        {
            if (protocolId == null)
            {
                throw new ArgumentNullException("protocolId");
            }
            string key = protocolId.ToUpperInvariant();
            lock (protocolHandlerDictionary)
            {
                // Removing an ID that is not present does nothing.
                if (protocolHandlerDictionary.ContainsKey(key))
                {
                    protocolHandlerDictionary.Remove(key);
                }
            }
        }
        #endregion

        #region Event Handler
        /// <summary>
        ///  Is called if a DTM scan result is retrieved by the asynchronous invocation
        ///  mechanism.
        /// </summary>
        /// <param name="invokeId">
        ///  The id of the asynchronous invocation.
        /// </param>
        /// <param name="response">
        ///  XML snippet containing the scan result.
        /// </param>
        /// <param name="isIDtmScanEvent">
        ///  True if it's an IDtm::ScanEvent.
        /// </param>
        /// <param name="finalResult">
        ///  True if the result is final.
        /// </param>
        protected bool HandleOnScanResponse(string invokeId, string response, bool isIDtmScanEvent, bool finalResult)
        {
            // Notifies all registered protocol handlers on external scan.
            lock (protocolHandlerDictionary)
            {
                // Handlers are asked in dictionary enumeration order, and the first one that
                // returns true claims the response. The order is not guaranteed, so handlers
                // should only accept responses that are theirs.
                foreach (IProtocolHandler protocolHandler in protocolHandlerDictionary.Values)
                {
                    if (protocolHandler.ProprietaryScanHandler != null)
                    {
                        // The lock is held while each handler runs, so a handler that calls back
                        // into this registry on another thread will deadlock.
                        if (protocolHandler.ProprietaryScanHandler.HandleOnScanResponse(invokeId, response, isIDtmScanEvent, finalResult))
                        {
                            return true;
                        }
                    }
                }
            }
            // False means no handler claimed the response, including when none has a
            // ProprietaryScanHandler.
            return false;
        }

        #endregion
    }
}
