/*
 * Adapts the shared scanning state machine to HART connections. It supplies the protocol
 * identifier, creates the HART request and response event objects that build and parse the XML
 * frames, and formats progress text for the device being processed. Each event it creates receives
 * this instance. Requests read the communication reference and device information from it, and
 * responses report errors through it. RegisterAllStates registers the four states and starts in
 * StateCommunicationSet.
 */
namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineHart12X
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Threading;
    using LANLAVAN.BRAMENO;
    using LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase;
    using Properties;

    [ClassInterface(ClassInterfaceType.None)]
    [global::System.CLSCompliant(false)]
    public class FsmHart12X : FsmBase
    {
        #region Constructors

        public FsmHart12X(IFsmPhysicalDeviceInformation physicalDeviceInformation, IFdtNetworkTopologyNodeCommChannel channel, IReportError reportError)
            : base(physicalDeviceInformation, channel, reportError)
        {
            // The dictionary starts empty and is exposed for lookups by command number. Nothing in
            // this class adds entries.
            CommandResponseMessages = new Dictionary<int, string>();
        }

        #endregion

        #region Properties

        public Dictionary<int, string> CommandResponseMessages { get; private set; }

        [Localizable(false)]
        public override string ProtocolId
        {
            // Returns the same fixed identifier string on every read. It is marked as not
            // localizable.
            get { return "036D1498-387B-11D4-86E1-00E0987270B9"; }
        }

        #endregion

        #region FsmBase Members

        public override Scanning.ScanOnlineBase.EventAbort CreateEventAbort(string communicationReference)
        {
            return new EventAbort(this, communicationReference);
        }

        public override Scanning.ScanOnlineBase.EventConnectRequest CreateEventConnectRequest(TimeSpan timeoutToWait, AutoResetEvent eventToSetOnFailureOrTimeout)
        {
            return new EventConnectRequest(this, timeoutToWait, eventToSetOnFailureOrTimeout);
        }

        public override Scanning.ScanOnlineBase.EventConnectResponse CreateEventConnectResponse(string invokeId, string response)
        {
            // A null id is rejected before the response is built. Other ids are upper-cased with
            // invariant rules, so ids that differ only in letter case become equal.
            if (invokeId == null)
            {
                throw new ArgumentNullException("invokeId");
            }
            return new EventConnectResponse(this, invokeId.ToUpperInvariant(), response);
        }

        public override Scanning.ScanOnlineBase.EventDisconnectRequest CreateEventDisconnectRequest(TimeSpan timeoutToWait, AutoResetEvent eventToSetOnFailureOrTimeout)
        {
            return new EventDisconnectRequest(this, timeoutToWait, eventToSetOnFailureOrTimeout);
        }

        public override Scanning.ScanOnlineBase.EventDisconnectResponse CreateEventDisconnectResponse(string invokeId, string response)
        {
            if (invokeId == null)
            {
                throw new ArgumentNullException("invokeId");
            }
            return new EventDisconnectResponse(this, invokeId.ToUpperInvariant(), response);
        }

        public override Scanning.ScanOnlineBase.EventTransactionResponse CreateEventTransactionResponse(string invokeId, string response)
        {
            if (invokeId == null)
            {
                throw new ArgumentNullException("invokeId");
            }
            return new EventTransactionResponse(this, invokeId.ToUpperInvariant(), response);
        }

        public override string DeviceAndActionDescription(string action)
        {
            string busAddress = PhysicalDeviceInformation.BusAddress;
            string deviceTag = PhysicalDeviceInformation.DeviceTag;

            if (deviceTag != null)
            {
                // The tag wins over the bus address when both are set. Only null is tested, so an
                // empty tag is still used. Channel must implement ITreeNode, or the cast throws
                // InvalidCastException.
                return String.Format(CultureInfo.CurrentUICulture, Resources.ScanningChannel_ProcessingDeviceWithTag_Action_, ((ITreeNode)Channel).Name, deviceTag, action);
            }
            if (busAddress != null)
            {
                return String.Format(CultureInfo.CurrentUICulture, Resources.ScanningChannel_ProcessingDeviceWithAddress_Action_, ((ITreeNode)Channel).Name, busAddress, action);
            }
            // With neither tag nor address, the text names only the channel and the action.
            return String.Format(CultureInfo.CurrentUICulture, Resources.ScanningChannel_Action_, ((ITreeNode)Channel).Name, action);
        }

        protected override void RegisterAllStates()
        {
            RegisterState(new StateCommunicationSet(this));
            RegisterState(new StateGoingOffline(this));
            RegisterState(new StateGoingOnline(this));
            RegisterState(new StateOnline(this));

            // Called after all four registrations, with StateCommunicationSet as the starting
            // state.
            InitState(typeof (StateCommunicationSet));
        }

        #endregion
    }
}
