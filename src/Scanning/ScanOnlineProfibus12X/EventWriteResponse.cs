namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineProfibus12X
{
	using System;
	using System.Linq;
	using System.Text;
	using LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase;
	using Fdt.Interfaces;
	using System.Xml;
	using System.Globalization;

	#region EventWriteResponse

	/// <summary>
	///	Defines the <see cref="EventWriteResponse" /> type.
	/// </summary>
	[System.CLSCompliant(false)]
	public class EventWriteResponse : EventTransactionResponse
	{
		#region Members

		/// <summary>
		/// Error Code returned from Write Response.
		/// </summary>
		private string errorCode;

		/// <summary>
		/// Indicates whether Write was succeeded or not.
		/// </summary>
		private bool writeSucceeded;

		#endregion

		#region Ctor

		/// <summary>
		/// Initializes a new instance of the EventWriteResponse class.
		/// </summary>
		/// <param name="fsm">The FSM.</param>
		/// <param name="invokeId">The invokeId being response to for the current request.</param>
		/// <param name="fieldbusFrameResponse">The XML text of the Fieldbus Frame being responded to.</param>
		public EventWriteResponse(FsmProfibus12X fsm, string invokeId, string fieldbusFrameResponse)
			: base(fsm, invokeId, fieldbusFrameResponse)
		{
			// WriteSucceeded stays false unless the reply carries the expected communication
			// reference. Communication errors and foreign references leave it false.
			this.ErrorCode = string.Empty;
			this.WriteSucceeded = false;

			XmlDocument document = new XmlDocument();
			// With no resolver, LoadXml does not fetch external DTDs or entities named in the
			// frame. Malformed text makes it throw XmlException.
			document.XmlResolver = null;
			XmlNamespaceManager namespaceMgr = new XmlNamespaceManager(document.NameTable);
			namespaceMgr.AddNamespace("default", "x-schema:FDTProfibusDPV1CommunicationSchema.xml"); // "Default" for XML with qualified elements
			namespaceMgr.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");
			document.LoadXml(fieldbusFrameResponse);

			// The communication error is checked first. A frame carrying one is reported and its
			// WriteResponse is not examined.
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
					string.Format(CultureInfo.CurrentUICulture, Properties.Resources.WriteErrorCommunicationError_Tag_, CommunicationError, Tag));
			}
			else
			{
				XmlNode communicationReferenceNode = document.SelectSingleNode(@"//default:FDT/default:WriteResponse/@communicationReference", namespaceMgr);

				if (communicationReferenceNode != null)
				{
					this.CommunicationReference = communicationReferenceNode.Value;

					// Success rests only on the reference matching, and no other WriteResponse
					// attribute is read.
					if (fsm != null && fsm.CommunicationReference == this.CommunicationReference)
					{
						// DataReceived is set only on this path, together with WriteSucceeded.
						this.DataReceived = true;
						this.WriteSucceeded = true;
					}
				}
			}
		}

		#endregion

		#region Properties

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
		/// Gets Message.
		/// </summary>
		public override string Message
		{
			get
			{
				StringBuilder builder = new StringBuilder();
				builder.Append(base.Message);
				// Boolean formatting ignores the culture, so this always prints True or False.
				builder.Append(string.Format(CultureInfo.CurrentUICulture, ", WriteSucceeded: {0}", this.WriteSucceeded));
				return builder.ToString();
			}
		}

		/// <summary>
		/// Gets a value indicating whether Write Succeeded.
		/// </summary>
		public bool WriteSucceeded
		{
			get
			{
				return this.writeSucceeded;
			}

			private set
			{
				this.writeSucceeded = value;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// This method gets called by Fsm client to check whether there is an error in Write Response.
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
			// Only the online state handles write replies. In any other state the base handling
			// applies.
			StateOnline state = fsmState as StateOnline;
			if (state != null)
			{
				state.OnWriteResponse(this);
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
