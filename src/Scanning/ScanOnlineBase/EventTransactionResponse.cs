/*
 * Carries the fieldbus response to a transaction into the state machine. The constructor keeps the
 * invoke id and the raw response and empties the other text properties for subclasses to fill.
 * ErrorOccurred turns those values into one pass/fail check, and Execute passes the event to the
 * current state.
 */
using System;
using System.Globalization;
using System.Text;
using LANLAVAN.BRAMENO.Fdt.Properties;

namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase
{
   [CLSCompliant(false)]
   public class EventTransactionResponse : EventBase
   {
      public EventTransactionResponse(FsmBase fsm, string invokeId, string fieldbusFrameResponse)
         : base(fsm)
      {
         Tag = string.Empty;
         CommunicationReference = string.Empty;
         CommunicationErrorXml = string.Empty;
         CommunicationError = string.Empty;
         InvokeId = invokeId;
         FieldbusFrameResponse = fieldbusFrameResponse;
      }

      #region Read-Only Properties

      public string CommunicationError { get; protected set; }

      public string CommunicationErrorXml { get; protected set; }

      public string CommunicationReference { get; protected set; }

      /// <summary>
      /// Starts false and nothing in this class sets it, so a response counts as failed until a
      /// subclass marks data as received.
      /// </summary>
      public bool DataReceived { get; protected set; }

      public string FieldbusFrameResponse { get; private set; }

      public string InvokeId { get; private set; }

      public override string Message
      {
         get
         {
            StringBuilder messageText = new StringBuilder();
            messageText.Append(base.Message);

            messageText.Append(string.Format(CultureInfo.CurrentUICulture, " InvokeId: {0}", InvokeId));
            messageText.Append(string.Format(CultureInfo.CurrentUICulture, ", CommunicationError: {0}", CommunicationErrorXml));
            messageText.Append(string.Format(CultureInfo.CurrentUICulture, ", CommunicationReference: {0}", CommunicationReference));
            messageText.Append(string.Format(CultureInfo.CurrentUICulture, ", Response: {0}", FieldbusFrameResponse));

            return messageText.ToString();
         }
      }

      public string Tag { get; protected set; }

      #endregion

      #region Methods

      public bool ErrorOccurred()
      {
         // True when error XML was captured or when no data arrived; for example, an empty error
         // string with DataReceived still false gives true.
         return CommunicationErrorXml.Length > 0 || !DataReceived;
      }

      #endregion

      #region Overrides

      public override void Execute(IFsmState fsmState)
      {
         // A state that is not a StateBase ignores the event, because the cast yields null and no
         // handler is called.
         StateBase state = fsmState as StateBase;
         if (state != null)
         {
            state.OnTransactionResponse(this);
         }
      }

      #endregion
   }
}
