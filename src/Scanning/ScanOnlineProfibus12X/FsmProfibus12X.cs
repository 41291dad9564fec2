using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Xml;
using LANLAVAN.BRAMENO.Base.Exceptions;
using LANLAVAN.BRAMENO.EventArguments;
using LANLAVAN.BRAMENO.Exceptions;
using LANLAVAN.BRAMENO.Fdt.Exceptions;
using LANLAVAN.BRAMENO.Fdt.Interfaces;
using LANLAVAN.BRAMENO.Fdt.Properties;
using LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase;
using LANLAVAN.BRAMENO.Helpers;
using LANLAVAN.BRAMENO.Interfaces;
using LANLAVAN.BRAMENO.OfflineSimulation;
using LANLAVAN.BRAMENO.RuntimeFrame.Exceptions;
using Fdt.ClrExtension.Interfaces;
using Jigfdt.Fdt100;
using NodeRuntime;
using OEMFDTContainer.Runtime;

namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineProfibus12X
{
    /// <summary>
    /// State machine for one device on a PROFIBUS channel. Besides its states, it holds the blocks
    /// read so far, keyed by identifier, and the outcome of the last write. OnlineDeviceReader
    /// resets and checks both around each request.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(false)]
    public class FsmProfibus12X : FsmBase
    {
        /// <summary>
        /// Uses the default ordinal, case-sensitive comparer. Keys are combined slot and index or
        /// fixed names such as ADDITIONAL_DIRECTORY_BLOCK. A null identifier makes every lookup
        /// throw ArgumentNullException.
        /// </summary>
        private readonly Dictionary<string, Block> blocks = new Dictionary<string, Block>();
        private bool writeSucceeded;

        /// <summary>
        /// Initializes a new instance of the <see cref="FsmProfibus12X"/> class.
        /// </summary>
        /// <param name="physicalDeviceInformation">Information about the physical device.</param>
        /// <param name="channel">The channel.</param>
        /// <param name="reportError">The report error interface.</param>
        public FsmProfibus12X(IFsmPhysicalDeviceInformation physicalDeviceInformation, IFdtNetworkTopologyNodeCommChannel channel, IReportError reportError)
            : base(physicalDeviceInformation, channel, reportError)
        {
        }

        /// <summary>
        /// Gets the protocol id.
        /// </summary>
        /// <value>
        /// The protocol id.
        /// </value>
        [Localizable(false)]
        public override string ProtocolId
        {
            get
            {
                return "036D1499-387B-11D4-86E1-00E0987270B9";
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [write succeeded on the current channel].
        /// </summary>
        /// <value>
        /// <c>true</c> if [write succeeded]; otherwise, <c>false</c>.
        /// </value>
        public bool WriteSucceeded
        {
            get
            {
                return writeSucceeded;
            }

            // Cleared by OnlineDeviceReader.WriteRequest before each write sequence, so only a
            // success from the current sequence counts.
            set
            {
                writeSucceeded = value;
            }
        }

        /// <summary>
        /// Checks if a block with the specified identifier exists.
        /// </summary>
        /// <param name="identifier">
        /// <para>
        /// The identifier of the block is the combined slot and index. For example if the slot is 13 and the index is 25,
        /// then the identifier is 1325.
        /// </para>
        /// </param>
        /// <returns>
        /// <c>true</c> if a block with the specified identifier exists, <c>false</c> otherwise.
        /// </returns>
        public bool BlockExists(string identifier)
        {
            // OnlineDeviceReader treats the presence of this key as the only sign that a read
            // succeeded.
            return blocks.ContainsKey(identifier);
        }

        /// <summary>
        /// Create an event for Abort.
        /// </summary>
        /// <param name="communicationReference">The communication reference.</param>
        /// <returns>
        /// An instance of <see cref="EventAbort"/>.
        /// </returns>
        public override EventAbort CreateEventAbort(string communicationReference)
        {
            return new EventAbort(this, communicationReference);
        }

        /// <summary>
        /// Create an event for ConnectRequest.
        /// </summary>
        /// <param name="timeoutToWait">The timeout to wait.</param>
        /// <param name="eventToSetOnFailureOrTimeout">The event to set on failure or timeout.</param>
        /// <returns>
        /// An instance of <see cref="EventConnectRequest"/>.
        /// </returns>
        public override ScanOnlineBase.EventConnectRequest CreateEventConnectRequest(TimeSpan timeoutToWait, System.Threading.AutoResetEvent eventToSetOnFailureOrTimeout)
        {
            return new EventConnectRequest(this, timeoutToWait, eventToSetOnFailureOrTimeout);
        }

        /// <summary>
        /// Create an event for ConnectResponse.
        /// </summary>
        /// <param name="invokeId">The invoke id.</param>
        /// <param name="response">The response.</param>
        /// <returns>
        /// An instance of <see cref="EventConnectResponse"/>.
        /// </returns>
        public override ScanOnlineBase.EventConnectResponse CreateEventConnectResponse(string invokeId, string response)
        {
            if (invokeId == null)
            {
                throw new ArgumentNullException("invokeId");
            }

            // The id is upper-cased again. The base class has already done this, so the value does
            // not change.
            return new EventConnectResponse(this, invokeId.ToUpperInvariant(), response);
        }

        /// <summary>
        /// Create an event for DisconnectRequest.
        /// </summary>
        /// <param name="timeoutToWait">The timeout to wait.</param>
        /// <param name="eventToSetOnFailureOrTimeout">The event to set on failure or timeout.</param>
        /// <returns>
        /// An instance of <see cref="EventDisconnectRequest"/>.
        /// </returns>
        public override ScanOnlineBase.EventDisconnectRequest CreateEventDisconnectRequest(TimeSpan timeoutToWait, System.Threading.AutoResetEvent eventToSetOnFailureOrTimeout)
        {
            return new EventDisconnectRequest(this, timeoutToWait, eventToSetOnFailureOrTimeout);
        }

        /// <summary>
        /// Create an event for DisconnectResponse.
        /// </summary>
        /// <param name="invokeId">The invoke id.</param>
        /// <param name="response">The response.</param>
        /// <returns>
        /// An instance of <see cref="EventDisconnectResponse"/>.
        /// </returns>
        public override ScanOnlineBase.EventDisconnectResponse CreateEventDisconnectResponse(string invokeId, string response)
        {
            if (invokeId == null)
            {
                throw new ArgumentNullException("invokeId");
            }

            return new EventDisconnectResponse(this, invokeId.ToUpperInvariant(), response);
        }

        /// <summary>
        /// Create an event for TransactionResponse.
        /// </summary>
        /// <param name="invokeId">The invoke id.</param>
        /// <param name="response">The response.</param>
        /// <returns>
        /// An instance of <see cref="EventTransactionResponse"/>.
        /// </returns>
        public override EventTransactionResponse CreateEventTransactionResponse(string invokeId, string response)
        {
            if (invokeId == null)
            {
                throw new ArgumentNullException("invokeId");
            }

            XmlDocument xmlDocument = new XmlDocument();
            // Stops the document from resolving external entities or DTDs while the device
            // response is loaded.
            xmlDocument.XmlResolver = null;
            XmlNamespaceManager namespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
            // XPath 1.0 has no default namespace, so the response's default namespace is bound to
            // the prefix "default" for the queries below. Both URIs must match the response
            // exactly, or neither query finds a node.
            namespaceManager.AddNamespace("default", "x-schema:FDTProfibusDPV1CommunicationSchema.xml");
            namespaceManager.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");
            // A malformed response throws XmlException, which leaves this method.
            xmlDocument.LoadXml(response);
            // ReadResponse is tested first, so a response containing both elements becomes a read
            // event.
            if (xmlDocument.SelectSingleNode("//default:FDT/default:ReadResponse", namespaceManager) != null)
            {
                return new EventReadResponse(this, invokeId.ToUpperInvariant(), response);
            }

            if (xmlDocument.SelectSingleNode("//default:FDT/default:WriteResponse", namespaceManager) != null)
            {
                return new EventWriteResponse(this, invokeId.ToUpperInvariant(), response);
            }

            // A response with neither a ReadResponse nor a WriteResponse element yields null
            // instead of an event.
            return null;
        }

        /// <summary>
        /// Show the device (and a description of what is going on) to the user.
        /// </summary>
        /// <param name="action">The action going on.</param>
        /// <returns>
        /// A string with both the device and the action.
        /// </returns>
        public override string DeviceAndActionDescription(string action)
        {
            string busAddress = PhysicalDeviceInformation.BusAddress;
            // A null bus address selects the format without an address. PhysicalDeviceInformation
            // and Channel must not be null here.
            if (busAddress != null)
            {
                return string.Format(CultureInfo.CurrentUICulture, Resources.ScanningChannel_ProcessingDeviceWithAddress_Action_, Channel.Name, busAddress, action);
            }

            return string.Format(CultureInfo.CurrentUICulture, Resources.ScanningChannel_Action_, Channel.Name, action);
        }

        /// <summary>
        /// Gets the block with the specified identifier.
        /// </summary>
        /// <param name="identifier">
        /// <para>
        /// The identifier of the block is the combined slot and index. For example if the slot is 13 and the index is 25,
        /// then the identifier is 1325.
        /// </para>
        /// </param>
        /// <returns>
        /// The block if it exists, otherwise <c>null</c>.
        /// </returns>
        public Block GetBlock(string identifier)
        {
            // Returns null instead of throwing for an unknown identifier.
            if (blocks.ContainsKey(identifier))
            {
                return blocks[identifier];
            }

            return null;
        }

        /// <summary>
        /// Gets the block message with the specified identifier.
        /// </summary>
        /// <param name="identifier">
        /// <para>
        /// The identifier of the block is the combined slot and index. For example if the slot is 13 and the index is 25,
        /// then the identifier is 1325.
        /// </para>
        /// </param>
        /// <returns>
        /// The block message if it exists, otherwise <c>null</c>.
        /// </returns>
        public string GetBlockMessage(string identifier)
        {
            Block block = GetBlock(identifier);
            if (block != null)
            {
                return block.Message;
            }

            return null;
        }

        /// <summary>
        /// Removes the block if it exists.
        /// </summary>
        /// <param name="identifier">
        /// <para>
        /// The identifier of the block is the combined slot and index. For example if the slot is 13 and the index is 25,
        /// then the identifier is 1325.
        /// </para>
        /// </param>
        public void RemoveBlock(string identifier)
        {
            if (blocks.ContainsKey(identifier))
            {
                // Removing an absent identifier does nothing.
                blocks.Remove(identifier);
            }
        }

        /// <summary>
        /// Sets the block with the specified identifier.
        /// </summary>
        /// <param name="identifier">
        /// <para>
        /// The identifier of the block is the combined slot and index. For example if the slot is 13 and the index is 25,
        /// then the identifier is 1325.
        /// </para>
        /// </param>
        /// <param name="slot">The slot.</param>
        /// <param name="index">The index.</param>
        /// <param name="message">The message.</param>
        public void SetBlock(string identifier, int slot, int index, string message)
        {
            Block block = new Block(slot, index, message);
            SetBlock(identifier, block);
        }

        /// <summary>
        /// Sets the block with the specified identifier.
        /// </summary>
        /// <param name="identifier">
        /// <para>
        /// The identifier of the block is the combined slot and index. For example if the slot is 13 and the index is 25,
        /// then the identifier is 1325.
        /// </para>
        /// </param>
        /// <param name="block">The block.</param>
        public void SetBlock(string identifier, Block block)
        {
            // Replaces an existing entry, so the newest block for an identifier wins.
            if (blocks.ContainsKey(identifier))
            {
                blocks[identifier] = block;
            }
            else
            {
                blocks.Add(identifier, block);
            }
        }

        /// <summary>
        /// Register all states. This must be done here because a state must be instantiated to be registered, and the state needs an
        /// Fsm in the constructor, so only at this time the Fsm is defined - and the states can be registered.
        /// </summary>
        protected override void RegisterAllStates()
        {
            RegisterState(new StateCommunicationSet(this));
            RegisterState(new StateGoingOffline(this));
            RegisterState(new StateGoingOnline(this));
            RegisterState(new StateOnline(this));

            // StateCommunicationSet is the starting state. It is registered above, before
            // InitState refers to it.
            InitState(typeof(StateCommunicationSet));
        }
    }
}
