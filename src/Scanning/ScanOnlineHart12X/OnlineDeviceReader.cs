using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Threading;
using LANLAVAN.BRAMENO.Fdt.Exceptions;
using LANLAVAN.BRAMENO.Fdt.Properties;
using LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase;
using Fdt.InteractionManager;
using Fdt.Interfaces;
using EventHandlingFailedEventArgs = LANLAVAN.BRAMENO.EventArguments.EventHandlingFailedEventArgs;

namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineHart12X
{
    /// <summary>
    /// Allows reading data on online devices (Carriers, Profiles and Hart).
    /// </summary>
    [CLSCompliant(false)]
    public class OnlineDeviceReader : LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase.OnlineDeviceReader
    {
        // ReSharper disable once InconsistentNaming
        private readonly AutoResetEvent transactionResponseEvent = new AutoResetEvent(false);

        public OnlineDeviceReader(FsmHart12X fsm, int retryLimit): base(fsm, retryLimit)
        {
        }

        public ReadResult ReadCommand(int command)
        {
            return ReadCommand(command, null, this.RetryLimit);
        }

        public ReadResult ReadCommand(int command, string byteArray)
        {
            return ReadCommand(command, byteArray, this.RetryLimit);
        }

        public ReadResult ReadCommand(int command, int retryLimit)
        {
            return ReadCommand(command, null, retryLimit);
        }

        /// <summary>
        /// This method reads the content of a Hart command out of the connected device. The execution blocks until the
        /// device returns an answer or a timeout occurs. This method checks the state of the <see cref="Fsm"/> and tries
        /// to repare the connection if needed. The <paramref name="retryLimit"/> overwrites the normal <see cref="RetryLimit"/> and
        /// can be more or less. This allows adapting the retry count depending on command nature. All state or connection
        /// problems with internal calls will be handled internally. The result will only return successful if it read the
        /// command without any erros. Otherwise it result is <paramref name="retryLimit"/> + 1 times unsuccessful.
        /// <para>Using the <see cref="RetryLimit"/> would be more correct and always yield the same results</para>
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public ReadResult ReadCommand(int command, string byteArray, int retryLimit)
        {
            // The lock keeps reads one at a time, because all of them share one wait handle and
            // one response table.
            lock (this)
            {
                // One attempt to reconnect is made before reading. If the device is still offline
                // afterwards, an exception is thrown rather than a failed result returned.
                if (!this.Fsm.IsCurrentState(typeof(StateOnline)))
                {
                    GoOnline();
                }
                this.OnProgressStepUpdateEvent(this, this.Fsm.DeviceAndActionDescription(Resources.ReadingOngoing));

                if (!this.Fsm.IsCurrentState(typeof(StateOnline)))
                {
                    throw new FdtException(Resources.NotConnected);
                }

                // If Fsm is not an FsmHart12X, the method returns failure without sending
                // anything.
                FsmHart12X hartFsm = this.Fsm as FsmHart12X;

                if (hartFsm == null)
                {
                    return new ReadResult(false, null);
                }

                // This clears any signal left by an earlier timeout or failure, so the wait below
                // does not return before this request is answered.
                this.transactionResponseEvent.Reset();

                // An older answer to the same command is removed first. After the wait, the
                // presence of this key is the only test for success, so a stale entry would be
                // reported as a fresh read.
                hartFsm.CommandResponseMessages.Remove(command);
                int retryIndex = 0;
                // There are retryLimit + 1 attempts: a retryLimit of 2 gives 3 requests. A
                // negative retryLimit sends nothing and returns failure.
                while (!(retryIndex > retryLimit))
                {
                    EventTransactionRequest req = new EventTransactionRequest(hartFsm,
                        TimeSpan.FromSeconds(30),
                        this.transactionResponseEvent,
                        command,
                        byteArray);
                    this.Fsm.ReceiveEvent(req);
                    // The wait has no timeout of its own. It ends when the response handler, the
                    // request's 30-second timer or FsmEventHandlingFailedEvent sets the handle.
                    this.transactionResponseEvent.WaitOne();

                    if (hartFsm.CommandResponseMessages.ContainsKey(command))
                    {
                        return new ReadResult(true, hartFsm.CommandResponseMessages[command]);
                    }

                    ++retryIndex;

                    // The device is reconnected only when another attempt will follow. During
                    // retries, staying offline ends in a failed result, not an exception.
                    if (!(retryIndex > retryLimit))
                    {
                        if (!this.Fsm.IsCurrentState(typeof(StateOnline)))
                        {
                            GoOnline();
                        }

                        if (!this.Fsm.IsCurrentState(typeof(StateOnline)))
                        {
                            return new ReadResult(false, null);
                        }
                        string progressMessage = string.Format(CultureInfo.InvariantCulture, Resources.ReadingOngoingRetry_Of_, retryIndex, this.RetryLimit);
                        this.OnProgressStepUpdateEvent(this, this.Fsm.DeviceAndActionDescription(progressMessage));
                    }
                }

                return new ReadResult(false, null);
            }
        }

        protected override void FsmEventHandlingFailedEvent(object sender, EventHandlingFailedEventArgs e)
        {
            base.FsmEventHandlingFailedEvent(sender, e);

            if (e.IsCurrentState(typeof(StateOnline)) )
            {
                // Only a failed transaction request seen while online releases the waiting reader,
                // so the attempt counts as failed.
                if (e.FsmEvent.GetType() == typeof(EventTransactionRequest))
                {
                    this.transactionResponseEvent.Set();
                }
            }
        }
    }
}
