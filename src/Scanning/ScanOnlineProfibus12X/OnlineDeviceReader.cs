using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using LANLAVAN.BRAMENO.EventArguments;
using LANLAVAN.BRAMENO.Exceptions;
using LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase;
using LANLAVAN.BRAMENO.Helpers;
using LANLAVAN.BRAMENO.OfflineSimulation;
using LANLAVAN.BRAMENO.RuntimeFrame.FdtInterfaces;
using Fdt.ClrExtension.Interfaces;
using Jigfdt.Fdt100;
using OEMFDTContainer.Runtime;

namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineProfibus12X
{
    /// <summary>
    /// Represents the online reader for devices of protocol PROFIBUS 1.2x.
    /// </summary>
    [CLSCompliant(false)]
    public class OnlineDeviceReader : Fdt.Scanning.ScanOnlineBase.OnlineDeviceReader
    {
        /// <summary>
        /// One event per request kind, and both start unsignalled. Each is set either by the state
        /// handling the request or by FsmEventHandlingFailedEvent. Requests wait on them without a
        /// timeout.
        /// </summary>
        private readonly AutoResetEvent readResponseEvent = new AutoResetEvent(false);
        private readonly AutoResetEvent writeResponseEvent = new AutoResetEvent(false);

        /// <summary>
        /// Initializes a new instance of the <see cref="OnlineDeviceReader"/> class.
        /// </summary>
        /// <param name="fsm">The FSM to use.</param>
        /// <param name="retryLimit">The retry limit to use.</param>
        public OnlineDeviceReader(FsmProfibus12X fsm, int retryLimit) : base(fsm, retryLimit)
        {
        }

        #region IOnlineDeviceReader Members

        /// <summary>
        /// Gets the block location for profibus.
        /// </summary>
        /// <param name="directoryBlock">The directory block.</param>
        /// <param name="offset">The offset.</param>
        /// <returns>The block location for the specified parameters.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public BlockLocation GetBlockLocationForProfibus(string directoryBlock, int offset)
        {
            // This runs before the try block, so exceptions from GoOnline reach the caller instead
            // of producing an invalid location.
            if (!Fsm.IsCurrentState(typeof(StateOnline)))
            {
                GoOnline();
            }

            var blockLocation = new BlockLocation();
            try
            {
                // The ArgumentException thrown here is caught below, so the caller gets Valid =
                // false rather than an exception.
                if (offset == int.MinValue)
                {
                    throw new ArgumentException(Properties.Resources.OffsetShouldNotBeIntMinValue, "offset");
                }

                // Keeps the position arithmetic inside int. For offset 429496729, (offset - 1) * 4
                // + 2 = 1717986914, which is below int.MaxValue. Larger offsets return the
                // location as constructed, without setting Valid.
                if (offset > 429496729) //// max(int)/5
                {
                    return blockLocation;
                }
                else
                {
                    // Each directory entry takes four positions. Offset 1 uses 0, 1 and 2-3;
                    // offset 2 uses 4, 5 and 6-7.
                    int start = ((offset - 1) * 4);
                    byte addAvailable = ByteArrayHandler.GetSingleByteFromByteArrayInStringAsByte(directoryBlock, start);      //// byte 0
                    start = ((offset - 1) * 4) + 1;
                    byte currentNumber = ByteArrayHandler.GetSingleByteFromByteArrayInStringAsByte(directoryBlock, start);    //// byte 1
                    // ((offset - 1) * 2 + 1) * 2 equals (offset - 1) * 4 + 2, the third byte of
                    // the entry.
                    start = ((offset - 1) * 2 + 1) * 2;          //// byte 2+3
                    uint refShort = ByteArrayHandler.GetBytesFromByteArrayAsUInt32(directoryBlock, start, 2);

                    // Further directory blocks come from slot 1, index 2 up to addAvailable, and
                    // are appended, so currentNumber below can point beyond the first block. These
                    // reads happen even when refShort is 0. Any failed read makes the whole
                    // location invalid.
                    if (addAvailable > 1)
                    {
                        for (int i = 2; i <= addAvailable; i++)
                        {
                            // All additional blocks share one identifier. ReadRequest removes the
                            // previous entry before each read, so every response is fresh.
                            ReadRequestResult additionalBlock = ReadRequest("ADDITIONAL_DIRECTORY_BLOCK", 1, i);
                            if (!additionalBlock.Valid)
                            {
                                blockLocation.Valid = false;
                                return blockLocation;
                            }

                            directoryBlock += additionalBlock.Response;
                        }
                    }

                    // A refShort of 0 marks the location invalid.
                    if (refShort >= 1)
                    {
                        // currentNumber is 1-based: entry 3 puts the slot at position 8 and the
                        // index at 9.
                        start = ((currentNumber - 1) * 4);
                        blockLocation.Slot = ByteArrayHandler.GetSingleByteFromByteArrayInStringAsByte(directoryBlock, start);    //// byte 0/4/8/12
                        start = ((currentNumber - 1) * 4) + 1;
                        blockLocation.Index = ByteArrayHandler.GetSingleByteFromByteArrayInStringAsByte(directoryBlock, start);   //// byte 1/5/9/13
                    }
                    else
                    {
                        blockLocation.Valid = false;
                        return blockLocation;
                    }

                    blockLocation.Valid = true;
                    return blockLocation;
                }
            }
            catch (BaseException)
            {
                blockLocation.Valid = false;
                return blockLocation;
            }
            catch (ArgumentException)
            {
                blockLocation.Valid = false;
                return blockLocation;
            }
        }

        /// <summary>
        /// Reads the block location.
        /// </summary>
        /// <param name="identifier">
        /// <para>
        /// The identifier of the block is the combined slot and index. For example if the slot is 13 and the index is 25,
        /// then the identifier is 1325.
        /// </para>
        /// </param>
        /// <param name="slot">The slot.</param>
        /// <param name="index">The index.</param>
        /// <returns>The raw data block in a <see cref="ReadRequestResult"/>.</returns>
        [Localizable(false)]
        public ReadRequestResult ReadRequest(string identifier, int slot, int index)
        {
            return ReadRequest(identifier, slot, index, RetryLimit);
        }

        /// <summary>
        /// Reads the block location.
        /// </summary>
        /// <param name="identifier">
        /// <para>
        /// The identifier of the block is the combined slot and index. For example if the slot is 13 and the index is 25,
        /// then the identifier is 1325.
        /// </para>
        /// </param>
        /// <param name="slot">The slot.</param>
        /// <param name="index">The index.</param>
        /// <param name="retryLimit">The retry limit.</param>
        /// <returns>The raw data block in a <see cref="ReadRequestResult"/>.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public ReadRequestResult ReadRequest(string identifier, int slot, int index, int retryLimit)
        {
            var readRequestResult = new ReadRequestResult();
            // Serialises reads and writes on this reader, because both use the FSM's block store
            // and the reader's response events.
            lock (this)
            {
                readRequestResult.Response = null;
                if (!Fsm.IsCurrentState(typeof(StateOnline)))
                {
                    GoOnline();
                }

                OnProgressStepUpdateEvent(this, Fsm.DeviceAndActionDescription(Properties.Resources.ReadingOngoing));

                // Checked again because GoOnline can return without reaching StateOnline. Here
                // this throws, while a failed reconnect between retries returns Valid = false.
                if (!Fsm.IsCurrentState(typeof(StateOnline)))
                {
                    throw new FdtException(Properties.Resources.NotConnected);
                }

                var fsmProfibus12X = Fsm as FsmProfibus12X;
                if (fsmProfibus12X == null)
                {
                    readRequestResult.Valid = false;
                    return readRequestResult;
                }

                // Clears a signal left from an earlier request. Removing the old block stops a
                // stale value from being taken as this response.
                readResponseEvent.Reset();
                fsmProfibus12X.RemoveBlock(identifier);
                // Makes up to retryLimit + 1 attempts, so retryLimit 2 gives 3 reads. A negative
                // limit sends nothing and returns Valid = false.
                for (int i = 0; i <= retryLimit;)
                {
                    // The 30-second timeout is handed to the event. The wait below has none of its
                    // own and relies on the event being set.
                    EventReadRequest eventReadRequest = new EventReadRequest(fsmProfibus12X, TimeSpan.FromSeconds(30), readResponseEvent, identifier, slot, index);
                    Fsm.ReceiveEvent(eventReadRequest);
                    readResponseEvent.WaitOne();
                    // The signal only means handling has finished; success is judged solely by the
                    // block being present.
                    if (fsmProfibus12X.BlockExists(identifier))
                    {
                        readRequestResult.Response = fsmProfibus12X.GetBlockMessage(identifier);
                        readRequestResult.Valid = true;
                        return readRequestResult;
                    }

                    i++;

                    if (i <= retryLimit)
                    {
                        if (!Fsm.IsCurrentState(typeof(StateOnline)))
                        {
                            GoOnline();
                        }

                        if (!Fsm.IsCurrentState(typeof(StateOnline)))
                        {
                            readRequestResult.Valid = false;
                            return readRequestResult;
                        }

                        OnProgressStepUpdateEvent(this, Fsm.DeviceAndActionDescription(string.Format(CultureInfo.CurrentUICulture, Properties.Resources.ReadingOngoingRetry_Of_, i, RetryLimit)));
                    }
                }

                // Response is still null here.
                readRequestResult.Valid = false;
                return readRequestResult;
            }
        }

        /// <summary>
        /// Writes the block location.
        /// </summary>
        /// <param name="slot">The slot.</param>
        /// <param name="index">The index.</param>
        /// <param name="byteArray">The byte array.</param>
        /// <returns>
        /// <c>true</c> if the write request succeeded, <c>false</c> otherwise.
        /// </returns>
        public bool WriteRequest(int slot, int index, string byteArray)
        {
            return WriteRequest(slot, index, byteArray, RetryLimit);
        }

        /// <summary>
        /// Writes the block location.
        /// </summary>
        /// <param name="slot">The slot.</param>
        /// <param name="index">The index.</param>
        /// <param name="byteArray">The byte array.</param>
        /// <param name="retryLimit">The retry limit.</param>
        /// <returns>
        /// <c>true</c> if the write request succeeded, <c>false</c> otherwise.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
        public bool WriteRequest(int slot, int index, string byteArray, int retryLimit)
        {
            lock (this)
            {
                if (!Fsm.IsCurrentState(typeof(StateOnline)))
                {
                    GoOnline();
                }

                OnProgressStepUpdateEvent(this, Fsm.DeviceAndActionDescription(Properties.Resources.WritingOngoing));

                if (!Fsm.IsCurrentState(typeof(StateOnline)))
                {
                    throw new FdtException(Properties.Resources.NotConnected);
                }

                var fsmProfibus12X = Fsm as FsmProfibus12X;
                if (fsmProfibus12X == null)
                {
                    return false;
                }

                writeResponseEvent.Reset();
                // Cleared before the first attempt, so a success from an earlier write is not
                // reported for this one.
                fsmProfibus12X.WriteSucceeded = false;
                // Same attempt count as reading: retryLimit + 1 tries, and none for a negative
                // limit.
                for (int i = 0; i <= retryLimit;)
                {
                    EventWriteRequest eventWriteRequest = new EventWriteRequest(Fsm as FsmProfibus12X, TimeSpan.FromSeconds(30), writeResponseEvent, slot, index, byteArray);
                    Fsm.ReceiveEvent(eventWriteRequest);
                    writeResponseEvent.WaitOne();

                    if (fsmProfibus12X.WriteSucceeded)
                    {
                        return true;
                    }

                    i++;
                    if (i <= retryLimit)
                    {
                        if (!Fsm.IsCurrentState(typeof(StateOnline)))
                        {
                            GoOnline();
                        }

                        if (!Fsm.IsCurrentState(typeof(StateOnline)))
                        {
                            return false;
                        }

                        OnProgressStepUpdateEvent(this, Fsm.DeviceAndActionDescription(string.Format(CultureInfo.CurrentUICulture, Properties.Resources.WritingOngoingRetry_Of_, i, RetryLimit)));
                    }
                }

                return false;
            }
        }
        #endregion

        /// <summary>
        /// Called when the event handling in a Fsm has failed. Part of the <c>IFiniteStateMachinePool</c> interface.
        /// If the event of the Fsm was the <c>EventReadWriteRequest</c>, then the Set the relevant <see cref="System.Threading.AutoResetEvent"/>.
        /// This method ensures that no application deadlock occurs.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventHandlingFailedEventArgs"/> instance containing the event data.</param>
        protected override void FsmEventHandlingFailedEvent(object sender, EventHandlingFailedEventArgs e)
        {
            // The base handling runs before any waiting request is released.
            base.FsmEventHandlingFailedEvent(sender, e);

            // The GetType comparison matches only these exact types, not subclasses. Failures in
            // other states do not release a waiting request, and WaitOne has no timeout.
            if (e.IsCurrentState(typeof(StateOnline)) && e.FsmEvent.GetType() == typeof(EventReadRequest))
            {
                readResponseEvent.Set();
            }

            if (e.IsCurrentState(typeof(StateOnline)) && e.FsmEvent.GetType() == typeof(EventWriteRequest))
            {
                writeResponseEvent.Set();
            }
        }
    }
}
