namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineProfibus12X
{
	using System;
	using System.Linq;
	using System.Text;
	using LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase;
	using Fdt.Interfaces;
	using System.Xml;
	using System.Globalization;

	#region EventReadResponse

	/// <summary>
	///	Defines the <see cref="EventReadResponse" /> type.
	/// </summary>
	[System.CLSCompliant(false)]
	public class EventReadResponse : EventTransactionResponse
	{
		#region Members

		/// <summary>
		/// Error Code returned from Read Response.
		/// </summary>
		private string errorCode;

		/// <summary>
		/// Byte array returned from Read Response.
		/// </summary>
		private string byteArray;

		/// <summary>
		/// Index value for the parameter being read.
		/// </summary>
		private int index;

		/// <summary>
		/// Slot value for the parameter being read.
		/// </summary>
		private int slot;

		#endregion

		#region Ctor

		/// <summary>
		/// Initializes a new instance of the EventReadResponse class.
		/// </summary>
		/// <param name="fsm">The FSM.</param>
		/// <param name="invokeId">The invokeId being response to for the current request.</param>
		/// <param name="fieldbusFrameResponse">The XML text of the Fieldbus Frame being responded to.</param>
		public EventReadResponse(FsmProfibus12X fsm, string invokeId, string fieldbusFrameResponse)
			: base(fsm, invokeId, fieldbusFrameResponse)
		{
			// Slot and Index start at -1 and the strings start empty. These values remain when the
			// frame holds a communication error, belongs to another reference, or lacks the
			// attribute, so -1 can be told apart from a real slot or index 0.
			this.Slot = -1;
			this.Index = -1;
			this.ErrorCode = string.Empty;
			this.ByteArray = string.Empty;

			XmlDocument document = new XmlDocument();
			// With no resolver, LoadXml does not fetch external DTDs or entities named in the
			// frame. The x-schema URIs below are only namespace names for the manager to match and
			// are never loaded.
			document.XmlResolver = null;
			XmlNamespaceManager namespaceMgr = new XmlNamespaceManager(document.NameTable);
			namespaceMgr.AddNamespace("default", "x-schema:FDTProfibusDPV1CommunicationSchema.xml"); // "Default" for XML with qualified elements
			namespaceMgr.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");
			// Malformed frame text makes LoadXml throw XmlException, and nothing in this
			// constructor catches it.
			document.LoadXml(fieldbusFrameResponse);

			// The communication error is checked first. A frame carrying one is reported, and its
			// ReadResponse data is never parsed.
			XmlNode communicationErrorNode = document.SelectSingleNode("//default:FDT/fdt:CommunicationError", namespaceMgr);
			if (communicationErrorNode == null)
			{
				// Try to find the node in a non-namespace qualified xml document.  Some parsers do it, while others need the "Default" namespace.
				communicationErrorNode = document.SelectSingleNode("//FDT/fdt:CommunicationError", namespaceMgr);
			}

			if (communicationErrorNode != null)
			{
				this.CommunicationErrorXml = communicationErrorNode.OuterXml;

				// <fdt:CommunicationError communicationError="CommunicationReference does not match" tag="CommunicationError">
				XmlNode attrNode = communicationErrorNode.SelectSingleNode("@communicationError", namespaceMgr);
				if (attrNode != null)
				{
					this.CommunicationError = attrNode.Value;
				}

				attrNode = communicationErrorNode.SelectSingleNode("@tag", namespaceMgr);
				if (attrNode != null)
				{
					this.Tag = attrNode.Value;
				}

				this.Fsm.ReportError(
					string.Format(CultureInfo.CurrentUICulture, Properties.Resources.ReadErrorCommunicationError_Tag_, CommunicationError, Tag));
			}
			else
			{
				XmlNode communicationReferenceNode = document.SelectSingleNode(@"//default:FDT/default:ReadResponse/@communicationReference", namespaceMgr);

				if (communicationReferenceNode != null)
				{
					this.CommunicationReference = communicationReferenceNode.Value;

					// A reply for a different communication reference is dropped without a report,
					// and every field keeps its default.
					if (fsm != null && fsm.CommunicationReference == this.CommunicationReference)
					{
						XmlNode slotNode = document.SelectSingleNode(@"//default:FDT/default:ReadResponse/@slot", namespaceMgr);
						XmlNode indexNode = document.SelectSingleNode(@"//default:FDT/default:ReadResponse/@index", namespaceMgr);
						XmlNode errorCodeNode = document.SelectSingleNode(@"//default:FDT/default:ReadResponse/@errorCode", namespaceMgr);
						XmlNode byteArrayNode = document.SelectSingleNode(@"//default:FDT/default:ReadResponse/fdt:CommunicationData/@byteArray", namespaceMgr);

						if (slotNode != null)
						{
							// Invariant culture keeps parsing independent of the user's locale. A
							// non-numeric or out-of-range value throws here.
							this.Slot = int.Parse(slotNode.Value, CultureInfo.InvariantCulture);
						}

						if (indexNode != null)
						{
							this.Index = int.Parse(indexNode.Value, CultureInfo.InvariantCulture);
						}

						if (errorCodeNode != null)
						{
							this.ErrorCode = errorCodeNode.Value;
						}

						if (byteArrayNode != null)
						{
							// The flag depends only on the byteArray attribute being present, so
							// an empty attribute still counts as data received.
							this.DataReceived = true;
							this.ByteArray = byteArrayNode.Value;
						}
						else
						{
							this.DataReceived = false;
						}

						// This must run after ErrorCode is assigned above, because ErrorOccurred
						// reads it.
						if (this.ErrorOccurred())
						{
							this.Fsm.ReportError(string.Format(CultureInfo.CurrentUICulture, Properties.Resources.ReadErrorErrorCode_, this.ErrorCode));
						}
					}
				}
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets Byte Array.
		/// </summary>
		public string ByteArray
		{
			get
			{
				return this.byteArray;
			}

			private set
			{
				this.byteArray = value;
			}
		}

		/// <summary>
		/// Gets Error Code.
		/// </summary>
		public string ErrorCode
		{
			get
			{
				return this.errorCode;
			}

			private set
			{
				this.errorCode = value;
			}
		}

		/// <summary>
		/// Gets Index.
		/// </summary>
		public int Index
		{
			get
			{
				return this.index;
			}

			private set
			{
				this.index = value;
			}
		}

		/// <summary>
		/// Gets Message.
		/// </summary>
		public override string Message
		{
			get
			{
				StringBuilder builder = new StringBuilder();
				builder.Append(base.Message);
				// Invariant culture keeps log text the same across locales. Unparsed frames show
				// -1 and an empty byte array here.
				builder.Append(string.Format(CultureInfo.InvariantCulture, ", Slot: {0}", this.Slot));
				builder.Append(string.Format(CultureInfo.InvariantCulture, ", Index: {0}", this.Index));
				builder.Append(string.Format(CultureInfo.InvariantCulture, ", ByteArray: {0}", this.ByteArray));
				return builder.ToString();
			}
		}

		/// <summary>
		/// Gets Slot.
		/// </summary>
		public int Slot
		{
			get
			{
				return this.slot;
			}

			private set
			{
				this.slot = value;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// This method gets called by Fsm client to check whether there is an error in Read Response.
		/// </summary>
		/// <returns>True if there is an error, False otherwise.</returns>
		public bool ErrorOccurred()
		{
			bool errorOccurred = false;
			long errorResult = -1;

			if (string.IsNullOrEmpty(this.ErrorCode))
			{
				errorOccurred = true;
			}
			else
			{
				if (long.TryParse(this.ErrorCode, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out errorResult))
				{
					if (errorResult == 0)
					{
						errorOccurred = true;
					}
				}
			}

			return base.ErrorOccurred() || !errorOccurred;
		}

		/// <summary>
		/// This method gets called by FsmClient when an Event is queued and ready to be processed.
		/// </summary>
		/// <param name="fsmState">The FSM state.</param>
		public override void Execute(IFsmState fsmState)
		{
			// Only the online state handles read replies. In any other state the base handling
			// applies.
			StateOnline state = fsmState as StateOnline;
			if (state != null)
			{
				state.OnReadResponse(this);
			}
			else
			{
				base.Execute(fsmState);
			}
		}

		#endregion

	}

	#endregion
}
