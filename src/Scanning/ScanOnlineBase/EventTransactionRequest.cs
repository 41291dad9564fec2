/*
 * Base for request events that carry a fieldbus frame to send. Each instance gets its own invoke
 * id, a timeout and, optionally, an event to signal on failure, while subclasses supply the frame.
 * Execute routes the request to the current state and, if that state throws, signals the event
 * before letting the exception continue.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using System.Threading;

namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase
{
   [CLSCompliant(false)]
   public abstract class EventTransactionRequest : EventBase
   {
      #region Fields

      /// <summary>
      /// Created once per instance, so each request event has a distinct id that stays the same
      /// across repeated reads of InvokeId and Message.
      /// </summary>
      private readonly Guid invokeId = Guid.NewGuid();

      #endregion

      #region Ctors

      protected EventTransactionRequest(FsmBase fsm, TimeSpan timeoutToWait)
         : base(fsm)
      {
         TimeoutToWait = timeoutToWait;
      }

      [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "SetOn", Justification = "OK here.")]
      protected EventTransactionRequest(FsmBase fsm, TimeSpan timeoutToWait, AutoResetEvent eventToSetOnFailureOrTimeout)
         : base(fsm)
      {
         TimeoutToWait = timeoutToWait;
         EventToSet = eventToSetOnFailureOrTimeout;
      }

      #endregion

      #region Read/Write Properties

      /// <summary>
      /// A synchronization event that will be signaled if a failure or timeout occurs.
      /// </summary>
      public AutoResetEvent EventToSet { get; private set; }

      public abstract string FieldbusFrame { get; }

      #endregion

      #region Read-Only Properties

      public string InvokeId
      {
         get { return invokeId.ToString(); }
      }

      public override string Message
      {
         get
         {
            StringBuilder messageText = new StringBuilder();
            messageText.Append(base.Message);

            // Formats the Guid itself; its default string form is the same text that InvokeId
            // returns.
            messageText.Append(string.Format(CultureInfo.CurrentUICulture, " InvokeId: {0}", invokeId));
            messageText.Append(string.Format(CultureInfo.CurrentUICulture, ", TimeoutToWait: {0}", TimeoutToWait));
            // Reads the abstract FieldbusFrame, so building the log text also builds the frame
            // that the subclass produces.
            messageText.Append(string.Format(CultureInfo.CurrentUICulture, ", FieldbusFrame: {0}", FieldbusFrame));

            return messageText.ToString();
         }
      }

      public TimeSpan TimeoutToWait { get; private set; }

      #endregion

      #region Overrides

      public override void Execute(IFsmState fsmState)
      {
         StateBase state = fsmState as StateBase;
         if (state != null)
         {
            try
            {
               state.OnTransactionRequest(this);
            }
            catch (System.Exception)
            {
               // Signalled before rethrowing so a thread waiting on the event is released when the
               // state fails; the bare throw keeps the original stack trace.
               EventToSet.Set();
               throw;
            }
         }
      }

      #endregion
   }
}
