/*
 * Carries the fieldbus response to a disconnect request into the state machine. The constructor
 * stores the invoke id and the raw response and empties every other text property for subclasses
 * to fill with error and reference details. Execute hands the event to the current state, and
 * Message joins the values into one log line.
 */
using System;
using System.Globalization;
using System.Text;
using LANLAVAN.BRAMENO.Fdt.Properties;

namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase
{
   [CLSCompliant(false)]
   public class EventDisconnectResponse : EventBase
   {
      public EventDisconnectResponse(FsmBase fsm, string invokeId, string fieldbusFrameResponse)
         : base(fsm)
      {
         // Starting each of these strings at empty lets CommunicationErrorOccurred and Message use
         // them without null checks when a subclass finds no error or reference in the response.
         Tag = string.Empty;
         CommunicationReference = string.Empty;
         CommunicationErrorXml = string.Empty;
         CommunicationError = string.Empty;
         InvokeId = invokeId;
         FieldbusFrameResponse = fieldbusFrameResponse;
      }

      #region Read-Only Properties

      public string CommunicationError { get; protected set; }

      public bool CommunicationErrorOccurred
      {
         // Keyed on the captured error XML rather than on CommunicationError, so an error element
         // lacking the communicationError attribute still counts as an error.
         get { return CommunicationErrorXml.Length > 0; }
      }

      public string CommunicationErrorXml { get; protected set; }

      public string CommunicationReference { get; protected set; }

      public string FieldbusFrameResponse { get; private set; }

      public string InvokeId { get; private set; }

      public override string Message
      {
         get
         {
            StringBuilder messageText = new StringBuilder();
            messageText.Append(base.Message);

            messageText.Append(string.Format(CultureInfo.CurrentUICulture, " InvokeId: {0}", InvokeId));
            messageText.Append(string.Format(CultureInfo.CurrentUICulture, ", CommError: {0}", CommunicationErrorXml));
            messageText.Append(string.Format(CultureInfo.CurrentUICulture, ", CommReference: {0}", CommunicationReference));
            messageText.Append(string.Format(CultureInfo.CurrentUICulture, ", Response: {0}", FieldbusFrameResponse));

            return messageText.ToString();
         }
      }

      public string Tag { get; protected set; }

      #endregion

      #region Overrides

      public override void Execute(IFsmState fsmState)
      {
         StateBase state = fsmState as StateBase;
         if (state != null)
         {
            state.OnDisconnectResponse(this);
         }
      }

      #endregion
   }
}
