using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using System.Threading;
using LANLAVAN.BRAMENO.Exceptions;
using LANLAVAN.BRAMENO.Fdt.Exceptions;
using LANLAVAN.BRAMENO.Fdt.Interfaces;
using LANLAVAN.BRAMENO.Fdt.Properties;
using LANLAVAN.BRAMENO.Fsm;
using Jigfdt.Fdt100;
using OEMFDTContainer.Runtime;

namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase
{
    /// <summary>
    /// Base implementation.
    /// </summary>
    [CLSCompliant(false)]
    [ClassInterface(ClassInterfaceType.None)]
    public abstract class FsmBase : FiniteStateMachine, IFdtCommunicationEvents, IFdtCommunicationEvents2
    {
        /// <summary>
        /// The channel and device information are set only in the constructor;
        /// CommunicationReference is the only state other code can change.
        /// </summary>
        private IFdtNetworkTopologyNodeCommChannel communicationChannel;
        private string communicationReference;
        private FDTVersion fdtParentVersion;
        private IFsmPhysicalDeviceInformation physicalDeviceInformation;
        /// <summary>
        /// Returns the protocol id.
        /// </summary>
        /// <value>
        /// The protocol id.
        /// </value>
        public abstract string ProtocolId { get; }

        /// <summary>
        /// Create an event for Abort.
        /// </summary>
        /// <param name="communicationReference">The communication reference.</param>
        /// <returns>
        /// An instance of <see cref="EventAbort"/>.
        /// </returns>
        public abstract EventAbort CreateEventAbort(string communicationReference);

        /// <summary>
        /// Create an event for ConnectRequest.
        /// </summary>
        /// <param name="timeoutToWait">The timeout to wait.</param>
        /// <param name="eventToSetOnFailureOrTimeout">The event to set on failure or timeout.</param>
        /// <returns>
        /// An instance of <see cref="EventConnectRequest"/>.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "SetOn", Justification = "OK here.")]
        public abstract EventConnectRequest CreateEventConnectRequest(TimeSpan timeoutToWait, AutoResetEvent eventToSetOnFailureOrTimeout);

        /// <summary>
        /// Create an event for ConnectResponse.
        /// </summary>
        /// <param name="invokeId">The invoke id.</param>
        /// <param name="response">The response.</param>
        /// <returns>
        /// An instance of <see cref="EventConnectResponse"/>.
        /// </returns>
        public abstract EventConnectResponse CreateEventConnectResponse(string invokeId, string response);

        /// <summary>
        /// Create an event for DisconnectRequest.
        /// </summary>
        /// <param name="timeoutToWait">The timeout to wait.</param>
        /// <param name="eventToSetOnFailureOrTimeout">The event to set on failure or timeout.</param>
        /// <returns>
        /// An instance of <see cref="EventDisconnectRequest"/>.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "SetOn", Justification = "OK here.")]
        public abstract EventDisconnectRequest CreateEventDisconnectRequest(TimeSpan timeoutToWait, AutoResetEvent eventToSetOnFailureOrTimeout);

        /// <summary>
        /// Create an event for DisconnectResponse.
        /// </summary>
        /// <param name="invokeId">The invoke id.</param>
        /// <param name="response">The response.</param>
        /// <returns>
        /// An instance of <see cref="EventDisconnectResponse"/>.
        /// </returns>
        public abstract EventDisconnectResponse CreateEventDisconnectResponse(string invokeId, string response);

        /// <summary>
        /// Create an event for TransactionResponse.
        /// </summary>
        /// <param name="invokeId">The invoke id.</param>
        /// <param name="response">The response.</param>
        /// <returns>
        /// An instance of <see cref="EventTransactionResponse"/>.
        /// </returns>
        public abstract EventTransactionResponse CreateEventTransactionResponse(string invokeId, string response);

        /// <summary>
        /// Show the device (and a description of what is going on) to the user.
        /// </summary>
        /// <param name="action">The action going on.</param>
        /// <returns>
        /// A string with both the device and the action.
        /// </returns>
        public abstract string DeviceAndActionDescription(string action);

        /// <summary>
        /// Initializes a new instance of the <see cref="FsmBase"/> class.
        /// </summary>
        /// <param name="physicalDeviceInformation">The physical device information.</param>
        /// <param name="channel">The channel of the FSM.</param>
        /// <param name="reportError">The report error interface.</param>
        protected FsmBase(IFsmPhysicalDeviceInformation physicalDeviceInformation, IFdtNetworkTopologyNodeCommChannel channel, IReportError reportError)
            : base(reportError)
        {
            // A null channel is accepted. ParentFdtVersion then keeps its default value, and
            // IsParentDtmBusy, or anything else that goes through Channel, needs a non-null
            // channel.
            if (channel != null)
            {
                ParentFdtVersion = channel.Dtm.FdtVersion;
            }

            // Starts as a non-null string; a connection can assign a real reference later through
            // the public setter.
            CommunicationReference = string.Empty;
            PhysicalDeviceInformation = physicalDeviceInformation;
            Channel = channel;
        }

        /// <summary>
        /// Gets or sets the channel.
        /// </summary>
        /// <value>
        /// The channel.
        /// </value>
        public IFdtNetworkTopologyNodeCommChannel Channel
        {
            private set { communicationChannel = value; }
            get { return communicationChannel; }
        }

        /// <summary>
        /// Gets or sets the communication reference.
        /// </summary>
        /// <value>
        /// The communication reference.
        /// </value>
        public string CommunicationReference
        {
            get { return communicationReference; }
            set { communicationReference = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the parent is busy.
        /// </summary>
        /// <value>
        /// <c>True</c> if the parent is busy, <c>false</c> otherwise.
        /// </value>
        public bool IsParentDtmBusy
        {
            get
            {
                // Needs a non-null Channel with a Dtm. The parent's state is read on every call
                // and is not cached here.
                return Channel.Dtm.IsBusy;
            }
        }

        /// <summary>
        /// Gets or sets the FDT version of this FSM.
        /// </summary>
        /// <value>
        /// The FDT version of this FSM.
        /// </value>
        public FDTVersion ParentFdtVersion
        {
            private set { fdtParentVersion = value; }
            get
            {
                // Read once from the channel's Dtm in the constructor and never updated
                // afterwards.
                return fdtParentVersion;
            }
        }

        /// <summary>
        /// Gets or sets the physical device information.
        /// </summary>
        /// <value>
        /// The physical device information.
        /// </value>
        public IFsmPhysicalDeviceInformation PhysicalDeviceInformation
        {
            private set { physicalDeviceInformation = value; }
            get { return physicalDeviceInformation; }
        }

        /// <summary>
        /// Called when [abort]. Raised by the Fdt container - the <see cref="IFdtCommunicationService"/>. Interrupts a started action.
        /// </summary>
        /// <param name="communicationReference">The communication reference.</param>
        public void OnAbort(string communicationReference)
        {
            // Passes the container's abort straight into the state machine; the derived factory
            // decides how the reference is used.
            EventAbort eventAbort = CreateEventAbort(communicationReference);
            ReceiveEvent(eventAbort);
        }

        /// <summary>
        /// Called when a connect response has been received from a device.
        /// </summary>
        /// <param name="invokeId">The invoke id.</param>
        /// <param name="response">The response.</param>
        public void OnConnectResponse(string invokeId, string response)
        {
            // Null is rejected here with a named argument rather than failing inside
            // ToUpperInvariant below.
            if (invokeId == null)
            {
                throw new ArgumentNullException("invokeId");
            }

            // The id is upper-cased with the invariant culture, so the state machine only sees
            // upper-case ids whatever the current culture. The derived factories upper-case it
            // again, which leaves it unchanged.
            EventConnectResponse eventConnectResponse = CreateEventConnectResponse(invokeId.ToUpperInvariant(), response);
            ReceiveEvent(eventConnectResponse);
        }

        /// <summary>
        /// Called when [connect response2].
        /// </summary>
        /// <param name="invokeId">The invoke id.</param>
        /// <param name="parentInformation">The parent information.</param>
        /// <param name="response">The response.</param>
        public void OnConnectResponse2(string invokeId, string parentInformation, string response)
        {
            if (invokeId == null)
            {
                throw new ArgumentNullException("invokeId");
            }

            // Produces the same event type as OnConnectResponse, with the same id handling.
            EventConnectResponse eventConnectResponse = CreateEventConnectResponse(invokeId.ToUpperInvariant(), response);
            ReceiveEvent(eventConnectResponse);
        }

        /// <summary>
        /// Called when [disconnect response]. Raised by the Fdt container - the <see cref="IFdtCommunicationService"/>.
        /// </summary>
        /// <param name="invokeId">The invoke identifier.</param>
        /// <param name="response">The response.</param>
        public void OnDisconnectResponse(string invokeId, string response)
        {
            if (invokeId == null)
            {
                throw new ArgumentNullException("invokeId");
            }

            // Same null check and id normalisation as the connect responses.
            EventDisconnectResponse eventDisconnectResponse = CreateEventDisconnectResponse(invokeId.ToUpperInvariant(), response);
            ReceiveEvent(eventDisconnectResponse);
        }

        /// <summary>
        /// Called when [transaction response]. Raised by the Fdt container - the <see cref="IFdtCommunicationService"/>.
        /// </summary>
        /// <param name="invokeId">The invoke identifier.</param>
        /// <param name="response">The response.</param>
        public void OnTransactionResponse(string invokeId, string response)
        {
            if (invokeId == null)
            {
                throw new ArgumentNullException("invokeId");
            }

            // The derived factory chooses the concrete event from the response content and may
            // return null. That value is passed to ReceiveEvent as it is.
            EventTransactionResponse eventReadWriteResponse = CreateEventTransactionResponse(invokeId.ToUpperInvariant(), response);
            ReceiveEvent(eventReadWriteResponse);
        }

        /// <summary>
        /// Perform the dispose operation.
        /// <para>
        /// Derived classes must implement this method to release resources - both managed and unmanaged.
        /// </para>
        /// </summary>
        /// <param name="disposing">
        /// Indicates if we have come from the Dispose method (<c>true</c>), or from a Destructor (<c>false</c>).
        /// <para>
        /// If called from the Dispose method which is inherited from the <see cref="FiniteStateMachine" /> base class (indicated by a value of <c>true</c>),
        /// then you should dispose of any contained object references - you can call the IDisposable.Dispose methods on them,
        /// then call the base.InternalDispose() method.
        /// </para>
        /// If called from the Destructor which is inherited from the <see cref="FiniteStateMachine" /> base class (indicated by a value of <c>false</c>),
        /// then you skip calling the IDisposable.Dispose methods on any contained object references, but still call the base.InternalDispose() method.
        /// </param>
        protected override void InternalDispose(bool disposing)
        {
        }
    }
}
