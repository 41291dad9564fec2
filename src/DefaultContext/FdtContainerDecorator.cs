namespace LANLAVAN.BRAMENO.Fdt.DefaultContext
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using Jigfdt.Fdt100;

    /// <summary>
    /// Wraps one container for one DTM and forwards every FDT call to it, cast to the interface
    /// that declares the call. Each cast fails at run time if the wrapped object does not implement
    /// that interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("BFABF0AC-582F-42c5-88D3-FB6C2EC1C773")]
    internal class FdtContainerDecorator : IFdtContainer, IDtmEvents, IDtmEvents2, IDtmAuditTrailEvents, IFdtActiveX, IFdtActiveX2, IFdtBulkData, IFdtDialog, IFdtTopology, IFdtBtmTopology, IDtmScanEvents, IDtmRedundancyEvents, IDtmSingleDeviceDataAccessEvents, IDtmSingleInstanceDataAccessEvents
    {
        #region Constructors

        /// <summary>
        /// The host is used only to find and open a network node before a DTM lookup; every other
        /// call goes straight to the wrapped container.
        /// </summary>
        public FdtContainerDecorator(IFdtContainerHost host, string dtmId, IFdtContainer fdtContainer)
        {
            this.host = host;
            this.dtmId = dtmId;
            this.fdtContainer = fdtContainer;
        }

        #endregion

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed. Suppression is OK here.")]
        public string DtmId
        {
            get
            {
                return this.dtmId;
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed. Suppression is OK here.")]
        public IFdtContainer FdtContainer
        {
            get
            {
                return this.fdtContainer;
            }
        }

        #region IFdtActiveX Members

        public bool CloseActiveXControlRequest(string invokeId)
        {
            // Like most members here, this passes the result and any exception from the wrapped
            // container back unchanged.
            return ((IFdtActiveX)this.fdtContainer).CloseActiveXControlRequest(invokeId);
        }

        #endregion

        #region IFdtActiveX2 Members

        public bool CloseChannelActiveXControlRequest(string invokeId)
        {
            return ((IFdtActiveX2)this.fdtContainer).CloseChannelActiveXControlRequest(invokeId);
        }

        #endregion
        #region IFdtTopology Members

        public string CreateChild(string deviceType, string channelPath)
        {
            return ((IFdtTopology)this.fdtContainer).CreateChild(deviceType, channelPath);
        }

        public bool DeleteChild(string systemTag, string channelPath)
        {
            return ((IFdtTopology)this.fdtContainer).DeleteChild(systemTag, channelPath);
        }

        #endregion

        #region IFdtBtmTopology Members

        /// <summary>
        /// Gets the BTM specified by the given system tag.
        /// </summary>
        /// <param name="systemTag">
        /// The queried system tag.
        /// </param>
        /// <returns>
        /// The BTM with the given system tag if existent otherwise throws <see cref="System.Exception"/>.
        /// </returns>
        public IBtm GetBtmForSystemTag(string systemTag)
        {
            return ((IFdtBtmTopology)this.fdtContainer).GetBtmForSystemTag(systemTag);
        }

        public string GetBtmInfoList()
        {
            return ((IFdtBtmTopology)this.fdtContainer).GetBtmInfoList();
        }

        #endregion

        #region IFdtTopology Members

        public string GetChildNodes(string systemTag, string channelPath)
        {
            return ((IFdtTopology)this.fdtContainer).GetChildNodes(systemTag, channelPath);
        }

        public IDtm GetDtmForSystemTag(string systemTag)
        {
	        // The lookup keys the network topology node by the system tag passed in, so the tag
	        // must match that node's DTM id; a null result means no node is known and the
	        // node-opening step is skipped.
	        var networkNodeDtm = host.FdtContainer.FindDtmNetworkTopologyNodeByDtmId(systemTag);
	        // The node is opened before the lookup below so that the container can hand back a
	        // live DTM for this tag; only when no node is found does the lookup run without that
	        // step.
	        networkNodeDtm?.OpenDtm();
	        // The lookup always goes to the wrapped container, whether or not a node was found and
	        // opened above.
	        return ((IFdtTopology)this.fdtContainer).GetDtmForSystemTag(systemTag);
        }

        public string GetDtmInfoList()
        {
            return ((IFdtTopology)this.fdtContainer).GetDtmInfoList();
        }

        #endregion
        #region IFdtBulkData Members

        public string GetInstanceRelatedPath(string systemTag)
        {
            return ((IFdtBulkData)this.fdtContainer).GetInstanceRelatedPath(systemTag);
        }

        #endregion

        #region IFdtTopology Members

        public string GetParentNodes(string systemTag)
        {
            return ((IFdtTopology)this.fdtContainer).GetParentNodes(systemTag);
        }

        #endregion

        #region IFdtBulkData Members

        public string GetProjectRelatedPath(string systemTag)
        {
            return ((IFdtBulkData)this.fdtContainer).GetProjectRelatedPath(systemTag);
        }

        #endregion

        #region IFdtContainer Members

        /// <summary>
        /// Gets the xml schema path.
        /// </summary>
        /// <returns>
        /// The xml schema path.
        /// </returns>
        public string GetXmlSchemaPath()
        {
            return this.fdtContainer.GetXmlSchemaPath();
        }

        public bool LockDataSet(string systemTag)
        {
            return this.fdtContainer.LockDataSet(systemTag);
        }

        #endregion
        #region IFdtTopology Members

        public bool MoveChild(string systemTag, string destinationchannelPath)
        {
            return ((IFdtTopology)this.fdtContainer).MoveChild(systemTag, destinationchannelPath);
        }

        #endregion

        #region IDtmRedundancyEvents Members

        public bool OnAddedRedundantChild(string systemTag, string channelPath)
        {
            return ((IDtmRedundancyEvents)this.fdtContainer).OnAddedRedundantChild(systemTag, channelPath);
        }

        #endregion

        #region IDtmAuditTrailEvents Members

        public void OnAuditTrailEvent(string systemTag, string logEntry)
        {
            ((IDtmAuditTrailEvents)this.fdtContainer).OnAuditTrailEvent(systemTag, logEntry);
        }

        #endregion

        #region IDtmSingleDeviceDataAccessEvents Members

        public void OnDeviceItemListChanged(string systemTag)
        {
            ((IDtmSingleDeviceDataAccessEvents)this.fdtContainer).OnDeviceItemListChanged(systemTag);
        }

        #endregion

        #region IDtmScanEvents Members

        /// <summary>
        /// The scan response event is called by the Frame to inform the connected DTMs about the result of the <see cref="IFdtScanFunctions.ScanRequest"/> call.
        /// </summary>
        /// <remarks>
        /// The given scan results in the parameter <paramref name="response" /> shall be added by the DTM to its communication topology. 
        /// The Frame shall react in an hierarchical order. 
        /// </remarks>
        /// <remarks>
        /// First trigger the Scan and after calls to the 
        /// <see cref="OnScanHardwareResponse" /> for its child DTMs, subsequently it shall call the 
        /// <see cref="OnScanResponse" /> event.
        /// </remarks>
        /// <remarks>
        /// A scan response with no result is a valid response with no entries. The call back function has to be triggered in all cases.
        /// </remarks>
        void IDtmEvents.OnScanResponse(string invokeId, string response)
        {
            var handled = false;

            // The handler is read once into a local so that a concurrent change to the static
            // property cannot make the null check and the call see different values.
            var scanResponseHandler = FdtContainerDecoratorInterceptor.ScanResponseHandler;
            if (scanResponseHandler != null)
            {
                // The third argument is false only on this route, which comes in through
                // IDtmEvents; both IDtmScanEvents routes pass true. The fourth argument is true on
                // all three routes.
                handled = scanResponseHandler(invokeId, response, false, true);
            }

            // When the handler returns true it has taken over the response and the wrapped
            // container never sees it; when no handler is set, or it returns false, the response
            // is passed on as usual.
            if (!handled)
            {
                ((IDtmEvents)this.fdtContainer).OnScanResponse(invokeId, response);
            }
        }

        /// <summary>
        /// The scan response event is called by the Frame to inform the connected DTMs about the result of the response of the <see cref="IFdtScanFunctions.ScanHardwareRequest"/> call.
        /// </summary>
        /// <remarks>
        /// The given scan results in the parameter <paramref name="response" /> shall be added by the DTM to its communication topology. 
        /// The Frame shall react in an hierarchical order. 
        /// </remarks>
        /// <remarks>
        /// First trigger the Scan and after calls to the 
        /// <see cref="OnScanHardwareResponse" /> for its child DTMs, subsequently it shall call the 
        /// <see cref="OnScanResponse" /> event.
        /// </remarks>
        /// <remarks>
        /// A scan response with no result is a valid response with no entries. The call back function has to be triggered in all cases.
        /// </remarks>
        void IDtmScanEvents.OnScanHardwareResponse(string invokeId, string response)
        {
            var handled = false;

            // Same pattern as the IDtmEvents scan response: one read of the shared hook, then the
            // hook decides whether the container is called.
            var scanResponseHandler = FdtContainerDecoratorInterceptor.ScanResponseHandler;
            if (scanResponseHandler != null)
            {
                // The flags are the same as in IDtmScanEvents.OnScanResponse below, so a handler
                // cannot tell a hardware scan response from a plain scan response on this
                // interface by the flags alone.
                handled = scanResponseHandler(invokeId, response, true, true);
            }

            if (!handled)
            {
                ((IDtmScanEvents)this.fdtContainer).OnScanHardwareResponse(invokeId, response);
            }
        }

        /// <summary>
        /// The scan response event is called by the Frame to inform the connected DTMs about the result of the  <see cref="IFdtScanFunctions.ScanRequest"/> call.
        /// </summary>
        /// <remarks>
        /// The given scan results in the parameter <paramref name="response" /> shall be added by the DTM to its communication topology. 
        /// The Frame shall react in an hierarchical order. 
        /// </remarks>
        /// <remarks>
        /// First trigger the Scan and after calls to the 
        /// <see cref="OnScanHardwareResponse" /> for its child DTMs, subsequently it shall call the 
        /// <see cref="OnScanResponse" /> event.
        /// </remarks>
        /// <remarks>
        /// A scan response with no result is a valid response with no entries. The call back function has to be triggered in all cases.
        /// </remarks>
        void IDtmScanEvents.OnScanResponse(string invokeId, string response)
        {
            // This entry point shares its method name with IDtmEvents.OnScanResponse but is
            // reached through IDtmScanEvents, which is why it is implemented explicitly and sends
            // its own flags.
            var handled = false;

            var scanResponseHandler = FdtContainerDecoratorInterceptor.ScanResponseHandler;
            if (scanResponseHandler != null)
            {
                // The handler is called with the third flag set to true, unlike the IDtmEvents
                // route, so the handler can tell which interface delivered the response.
                handled = scanResponseHandler(invokeId, response, true, true);
            }

            if (!handled)
            {
                ((IDtmScanEvents)this.fdtContainer).OnScanResponse(invokeId, response);
            }
        }

        #endregion

        #region IDtmEvents Members

        void IDtmEvents.OnApplicationClosed(string invokeId)
        {
            ((IDtmEvents)this.fdtContainer).OnApplicationClosed(invokeId);
        }

        void IDtmEvents.OnChannelFunctionChanged(string systemTag, string channelPath)
        {
            ((IDtmEvents)this.fdtContainer).OnChannelFunctionChanged(systemTag, channelPath);
        }

        void IDtmEvents.OnDownloadFinished(string invokeId, bool success)
        {
            ((IDtmEvents)this.fdtContainer).OnDownloadFinished(invokeId, success);
        }

        void IDtmEvents.OnFunctionChanged(string systemTag)
        {
            ((IDtmEvents)this.fdtContainer).OnFunctionChanged(systemTag);
        }

        void IDtmEvents.OnInvokedFunctionFinished(string invokeId, bool success)
        {
            ((IDtmEvents)this.fdtContainer).OnInvokedFunctionFinished(invokeId, success);
        }

        void IDtmEvents.OnNavigation(string systemTag)
        {
            ((IDtmEvents)this.fdtContainer).OnNavigation(systemTag);
        }

        void IDtmEvents.OnOnlineStateChanged(string systemTag, bool onlineState)
        {
            ((IDtmEvents)this.fdtContainer).OnOnlineStateChanged(systemTag, onlineState);
        }

        void IDtmEvents.OnParameterChanged(string systemTag, string parameter)
        {
            ((IDtmEvents)this.fdtContainer).OnParameterChanged(systemTag, parameter);
        }

        void IDtmEvents.OnPreparedToRelease(string systemTag)
        {
            ((IDtmEvents)this.fdtContainer).OnPreparedToRelease(systemTag);
        }

        void IDtmEvents.OnPreparedToReleaseCommunication(string systemTag)
        {
            ((IDtmEvents)this.fdtContainer).OnPreparedToReleaseCommunication(systemTag);
        }

        void IDtmEvents.OnPrint(string systemTag, string functionCall)
        {
            ((IDtmEvents)this.fdtContainer).OnPrint(systemTag, functionCall);
        }

        void IDtmEvents.OnProgress(string systemTag, string title, short percent, bool show)
        {
            ((IDtmEvents)this.fdtContainer).OnProgress(systemTag, title, percent, show);
        }

        void IDtmEvents.OnUploadFinished(string invokeId, bool success)
        {
            ((IDtmEvents)this.fdtContainer).OnUploadFinished(invokeId, success);
        }

        #endregion
        #region IDtmSingleDeviceDataAccessEvents Members

        public void OnItemListResponse(string invokeId, string response)
        {
            ((IDtmSingleDeviceDataAccessEvents)this.fdtContainer).OnItemListResponse(invokeId, response);
        }

        public void OnReadResponse(string invokeId, string response)
        {
            ((IDtmSingleDeviceDataAccessEvents)this.fdtContainer).OnReadResponse(invokeId, response);
        }

        public void OnWriteResponse(string invokeId, string response)
        {
            ((IDtmSingleDeviceDataAccessEvents)this.fdtContainer).OnWriteResponse(invokeId, response);
        }

        #endregion

        #region IDtmEvents2 Members

        public void OnStateChanged(string systemTag, string xmldoc)
        {
            ((IDtmEvents2)this.fdtContainer).OnStateChanged(systemTag, xmldoc);
        }

        #endregion

        #region IDtmRedundancyEvents Members

        public bool OnRemovedRedundantChild(string systemTag, string channelPath)
        {
            return ((IDtmRedundancyEvents)this.fdtContainer).OnRemovedRedundantChild(systemTag, channelPath);
        }

        #endregion

        #region IDtmAuditTrailEvents Members

        public bool OnEndTransaction(string systemTag)
        {
            return ((IDtmAuditTrailEvents)this.fdtContainer).OnEndTransaction(systemTag);
        }

        #endregion

        #region IDtmSingleInstanceDataAccessEvents Members

        public void OnInstanceItemListChanged(string systemTag)
        {
            ((IDtmSingleInstanceDataAccessEvents)this.fdtContainer).OnInstanceItemListChanged(systemTag);
        }

        #endregion

        #region IDtmAuditTrailEvents Members

        public bool OnStartTransaction(string systemTag)
        {
            return ((IDtmAuditTrailEvents)this.fdtContainer).OnStartTransaction(systemTag);
        }

        #endregion
        #region IFdtActiveX Members

        /// <summary>
        /// The container opens a not modal dialog window for the DTM to display additional device specific information without blocking the 
        /// main window of the container or DTM.
        /// </summary>
        /// <param name="systemTag">
        /// The DTM which sent this request to the container.
        /// </param>
        /// <param name="functionCall">
        /// The name of the ActiveX control to be instantiated which can contain one or more parameters separated by "|" e.g. <code>Diagnosis|Mode=6,Flags=0x4</code>
        /// </param>
        /// <returns>
        /// Returns true if the ActiveX control has been instantiated.
        /// </returns>
        public bool OpenActiveXControlRequest(string systemTag, string functionCall)
        {
            return ((IFdtActiveX)this.fdtContainer).OpenActiveXControlRequest(systemTag, functionCall);
        }

        #endregion

        #region IFdtActiveX2 Members

        /// <summary>
        /// The container opens a not modal dialog window for the Channel DTM to display additional device specific information 
        /// without blocking the main window of the container or DTM.
        /// </summary>
        /// <param name="channelPath">
        /// The Channel DTM path in the DTM-Hierarchy which sent this request to the container. 
        /// </param>
        /// <param name="functionCall">
        /// The name of the ActiveX control to be instantiated which can contain one or more parameters separated by "|" e.g. <code>Diagnosis|Mode=6,Flags=0x4</code> 
        /// </param>
        /// <returns>
        /// Returns true if the ActiveX control has been instantiated. 
        /// </returns>
        public bool OpenChannelActiveXControlRequest(string channelPath, string functionCall)
        {
            return ((IFdtActiveX2)this.fdtContainer).OpenChannelActiveXControlRequest(channelPath, functionCall);
        }
        #endregion

        #region IFdtDialog Members

        public bool OpenDialogActiveXControlRequest(string systemTag, string functionCall)
        {
            // These two IFdtDialog members cast to IFdtActiveX2, not IFdtDialog, so the wrapped
            // container must implement IFdtActiveX2 for them to work.
            return ((IFdtActiveX2)this.fdtContainer).OpenDialogActiveXControlRequest(systemTag, functionCall);
        }

        public bool OpenDialogChannelActiveXControlRequest(string channelPath, string functionCall)
        {
            return ((IFdtActiveX2)this.fdtContainer).OpenDialogChannelActiveXControlRequest(channelPath, functionCall);
        }

        #endregion

        #region IFdtBtmTopology Members

        /// <summary>
        /// <para>
        /// Release the referenced BTM. The BTM has to release all referenced DTMs.
        /// Afterwards the BTM has to be released.
        /// If the BTM with the given system tag does not exist the method returns <code>false</code>.
        /// </para>
        /// <para>
        /// This is not neccessaryli a synchronous call the <see cref="IDtm.Dispose"/> may be an asynchronous call depending on the DTM implemention.
        /// </para>
        /// </summary>
        /// <param name="systemTag">
        /// The system tag of the BTM to be released.
        /// </param>
        /// <returns>
        /// Returns true if the BTM just has been released.
        /// </returns>
        public bool ReleaseBtmForSystemTag(string systemTag)
        {
            return ((IFdtBtmTopology)this.fdtContainer).ReleaseBtmForSystemTag(systemTag);
        }
        #endregion

        #region IFdtTopology Members

        /// <summary>
        /// Release the referenced DTM.
        /// If the DTM with the given system tag does not exist the method returns <code>false</code>.
        /// </summary>
        /// <remarks>
        /// This is not neccessaryli a synchronous call the <see cref="IDtm.Dispose" /> may be an asynchronous call depending on the DTM implemention.
        /// </remarks>
        /// <param name="systemTag">
        /// The system tag of the DTM to be released.
        /// </param>
        /// <returns>
        /// Returns true if the DTM with the given <paramref name="systemTag"/> just has been released.
        /// </returns>
        public bool ReleaseDtmForSystemTag(string systemTag)
        {
            return ((IFdtTopology)this.fdtContainer).ReleaseDtmForSystemTag(systemTag);
        }

        #endregion
        #region IFdtContainer Members

        /// <summary>
        /// Send Save Request to DTM and returns it's result. This saves all Data into an xml document
        /// </summary>
        /// <param name="systemTag">
        /// Queried system tag.
        /// </param>
        /// <returns>
        /// Returns true for success, false otherwise.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "OK here.")]
        public bool SaveRequest(string systemTag)
        {
            // Any exception from the wrapped container is turned into a false result, so a caller
            // cannot tell a failed save from a save that returned false.
            try
            {
                return this.fdtContainer.SaveRequest(systemTag);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool UnlockDataSet(string systemTag)
        {
            return this.fdtContainer.UnlockDataSet(systemTag);
        }
        #endregion

        #region IFdtDialog Members

        /// <summary>
        /// Outputs a dialog message box on the user container to pass a user dialog from a DTM to the user via the container. 
        /// </summary>
        /// <param name="systemTag">
        /// System tag of the caller.
        /// </param>
        /// <param name="userMessage">
        /// Message to be shown in the frame.
        /// </param>
        /// <returns>
        /// Returns the user decision e.g. abort, retry or ignore.
        /// </returns>
        public string UserDialog(string systemTag, string userMessage)
        {
            return ((IFdtDialog)this.fdtContainer).UserDialog(systemTag, userMessage);
        }

        #endregion

        /// <summary>
        /// The DTM id.
        /// </summary>
        private readonly string dtmId;

        /// <summary>
        /// FDT container.
        /// </summary>
        private readonly IFdtContainer fdtContainer;

        /// <summary>
        /// The IFdtContainerHost specific host.
        /// </summary>
        private readonly IFdtContainerHost host;
    }

	/// <summary>
	/// Static hook shared by every decorator instance in the process. Setting it changes scan
	/// response handling for all DTMs at once, and setting it to null gives back plain
	/// pass-through.
	/// </summary>
	public static class FdtContainerDecoratorInterceptor
	{
		/// <summary>
		/// The delegate gets the invoke id, the raw response, and two flags, and returns true when
		/// it has consumed the response.
		/// </summary>
		public static OnScanResponseHandler ScanResponseHandler { get; set; }
	}
}
