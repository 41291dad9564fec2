// Stand-in for the events of the FDT container runtime's DTM proxy (OEMFDTContainer.Runtime.DTMProxyEvents).
namespace OEMFDTContainer.Runtime
{
    using System;
    using global::Fdt.Dtm.Functions;

    /// <summary>The events of the FDT container runtime's DTM proxy.</summary>
    public class DTMProxyEvents
    {
        /// <summary>Raised when the state changes: sender, DTM id, state, error.</summary>
        public event Action<object, string, DTMStateEnum, CommunicationError> DTMStateChanged;

        /// <summary>Raised when the functions change: sender, DTM id.</summary>
        public event Action<object, string> DTMFunctionChanged;

        /// <summary>Raised on progress: sender, DTM id, percentage, text, show.</summary>
        public event Action<object, string, int, string, bool> DTMProgress;

        /// <summary>Raised when an upload has finished: sender, DTM id, success.</summary>
        public event Action<object, string, bool> DTMUploadFinished;

        /// <summary>Raised when a download has finished: sender, DTM id, success.</summary>
        public event Action<object, string, bool> DTMDownloadFinished;

        /// <summary>Raised on an audit trail entry: sender, DTM id, XML log entry.</summary>
        public event Action<object, string, string> DTMAuditTrail;

        /// <summary>Raised when an audit trail ends: sender, DTM id.</summary>
        public event Action<object, string> DTMAuditTrailEnd;

        /// <summary>Raised when an audit trail starts: sender, DTM id.</summary>
        public event Action<object, string> DTMAuditTrailStart;

        /// <summary>Raised when the DTM changes: sender, DTM id.</summary>
        public event Action<object, string> DTMChanged;

        /// <summary>Raised when a channel function changes: sender, DTM id, channel path.</summary>
        public event Action<object, string, string> DTMChannelFunctionChanged;

        /// <summary>Raised when the device data list changes: sender, DTM id.</summary>
        public event Action<object, string> DTMDeviceDataListChanged;

        /// <summary>Raised when the device type information changes: sender, DTM id.</summary>
        public event Action<object, string> DTMDeviceTypeInfoChanged;

        /// <summary>Raised on an error: sender, DTM id, message.</summary>
        public event Action<object, string, string> DTMError;

        /// <summary>Raised when a function has finished: sender, DTM id, function id, success, result.</summary>
        public event Action<object, string, string, bool, FunctionResult> DTMFunctionFinished;

        /// <summary>Raised when the instance data list changes: sender, DTM id.</summary>
        public event Action<object, string> DTMInstanceDataListChanged;

        /// <summary>Raised when the lock changes: sender, DTM id, locked, user.</summary>
        public event Action<object, string, bool, UserInformation> DTMLockChanged;

        /// <summary>Raised on a navigation request: sender, DTM id.</summary>
        public event Action<object, string> DTMNavigation;

        /// <summary>Raised when a parameter changes: sender, DTM id.</summary>
        public event Action<object, string> DTMParameterChanged;

        /// <summary>Raised on a print request: sender, DTM id, function id.</summary>
        public event Action<object, string, string> DTMPrint;

        internal void OnDTMStateChanged(object sender, string dtmId, DTMStateEnum state, CommunicationError error)
        {
            this.DTMStateChanged?.Invoke(sender, dtmId, state, error);
        }

        internal void OnDTMProgress(object sender, string dtmId, int percent, string message, bool show)
        {
            this.DTMProgress?.Invoke(sender, dtmId, percent, message, show);
        }

        internal void OnDTMUploadFinished(object sender, string dtmId, bool success)
        {
            this.DTMUploadFinished?.Invoke(sender, dtmId, success);
        }

        internal void OnDTMDownloadFinished(object sender, string dtmId, bool success)
        {
            this.DTMDownloadFinished?.Invoke(sender, dtmId, success);
        }

        internal void OnDTMParameterChanged(object sender, string dtmId)
        {
            this.DTMParameterChanged?.Invoke(sender, dtmId);
        }

        internal void OnDTMInstanceDataListChanged(object sender, string dtmId)
        {
            this.DTMInstanceDataListChanged?.Invoke(sender, dtmId);
        }
    }
}
