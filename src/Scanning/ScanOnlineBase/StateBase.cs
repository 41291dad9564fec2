namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase
{
    using System;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using LANLAVAN.BRAMENO.EventArguments;
    using LANLAVAN.BRAMENO.Fsm;

    /// <summary>
    /// Zustand des FSM für den Scan Online Prozess.
    /// </summary>
    [CLSCompliant(false)]
    public abstract class StateBase : FsmState
    {
        private FsmBase fsm;

        /// <summary>
        /// Initializes a new instance of the <see cref="StateBase"/> class.
        /// </summary>
        /// <param name="fsm">FSM des Scan Online Prozesses.</param>
        protected StateBase(FsmBase fsm)
            : base(fsm)
        {
            this.Fsm = fsm;
        }

        #region Properties
        /// <summary>
        /// Gets or sets the FSM of scan online process.
        /// </summary>
        public FsmBase Fsm
        {
            get { return this.fsm; }
            private set { this.fsm = value; }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// This method is called automatically for event Abort.
        /// </summary>
        /// <param name="fsmEvent">The passed FSM event.</param>
        public virtual void OnAbort(EventAbort fsmEvent)
        {
            if (null == fsmEvent)
            {
                throw new ArgumentNullException("fsmEvent");
            }

            // Only an abort for the reference this FSM currently holds is acted on. An abort for
            // any other or stale reference is ignored, so one channel's abort cannot reset
            // another's scan.
            if (this.Fsm.CommunicationReference == fsmEvent.CommunicationReference)
            {
                // Clearing the reference first means later responses still carrying the aborted
                // reference no longer match the checks in the response handlers.
                this.Fsm.CommunicationReference = string.Empty;

                // Every pending request is released on abort, not only the one that caused it.
                // Each timer is stopped before its wait handle is set and killed last, so no
                // elapse can fire for a timer whose waiter was already released.
                ChangeState(typeof(StateCommunicationSet));
                foreach (var timerName in Fsm.TimerHandler.Names)
                {
                    StopTimer(timerName);
                    // Setting the stored wait handle wakes the caller blocked on this request.
                    // Without it the caller would wait out its own timeout after the abort.
                    SetTimerEvent(timerName);
                    KillTimer(timerName);
                }
            }
        }

        /// <summary>
        /// This method is called automatically for event ConnectRequest.
        /// </summary>
        /// <param name="fsmEvent">The passed FSM event.</param>
        public virtual void OnConnectRequest(EventConnectRequest fsmEvent)
        {
            if (null == fsmEvent)
            {
                throw new ArgumentNullException("fsmEvent");
            }

            // The base handler refuses the request in the current state but still signals the
            // caller, so a request in the wrong state returns at once instead of blocking.
            fsmEvent.EventToSet.Set();
        }

        /// <summary>
        /// This method is called automatically for event ConnectResponse.
        /// </summary>
        /// <param name="fsmEvent">The passed FSM event.</param>
        public virtual void OnConnectResponse(EventConnectResponse fsmEvent)
        {
        }

        /// <summary>
        /// This method is called automatically for event DisconnectRequest.
        /// </summary>
        /// <param name="fsmEvent">The passed FSM event.</param>
        public virtual void OnDisconnectRequest(EventDisconnectRequest fsmEvent)
        {
            if (null == fsmEvent)
            {
                throw new ArgumentNullException("fsmEvent");
            }

            // Same rule as for connect: a disconnect that this state does not handle releases the
            // caller immediately.
            fsmEvent.EventToSet.Set();
        }

        /// <summary>
        /// This method is called automatically for event DisconnectResponse.
        /// </summary>
        /// <param name="fsmEvent">The passed FSM event.</param>
        public virtual void OnDisconnectResponse(EventDisconnectResponse fsmEvent)
        {
        }

        /// <summary>
        /// This method is called automatically for event TimerEvent.
        /// </summary>
        /// <param name="e">The passed TimerEvent event args.</param>
        public override void OnTimerEvent(TimerEventArgs e)
        {
            if (null == e)
            {
                throw new ArgumentNullException("e");
            }

            string timerName = e.Hint.Name;
            // Only one-shot timers are treated as timeouts here. Stop, signal and kill run in that
            // order so the waiting caller is woken exactly once and the timer name becomes free
            // for reuse.
            if (e.Hint.EventType == TimerEventType.Once)
            {
                this.StopTimer(timerName);
                this.SetTimerEvent(timerName);
                this.KillTimer(timerName);
            }
        }

        /// <summary>
        /// This method is called automatically for event TransactionRequest.
        /// </summary>
        /// <param name="fsmEvent">The passed FSM event.</param>
        public virtual void OnTransactionRequest(EventTransactionRequest fsmEvent)
        {
            if (null == fsmEvent)
            {
                throw new ArgumentNullException("fsmEvent");
            }

            // Same rule as for connect: a transaction that this state does not handle releases the
            // caller immediately.
            fsmEvent.EventToSet.Set();
        }

        /// <summary>
        /// This method is called automatically for event TransactionResponse.
        /// </summary>
        /// <param name="fsmEvent">The passed FSM event.</param>
        public virtual void OnTransactionResponse(EventTransactionResponse fsmEvent)
        {
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Creates a timer for scan online process.
        /// </summary>
        /// <param name="invokeId">Invoke id of the "GoOnline" or "GoOffline" FdtInvoke method.</param>
        /// <param name="timeSpan">Duration of the timer in TimeSpan type.</param>
        /// <param name="properties">Collection of additional properties for the timer.</param>
        /// <param name="autoStart">Start timer automatically. If choosen wrong, check also note for timer event handling.</param>
        protected void CreateTimer(Guid invokeId, TimeSpan timeSpan, PropertyCollection properties, bool autoStart)
        {
            this.CreateTimer(invokeId, timeSpan, properties, autoStart, null);
        }

        /// <summary>
        /// Creates a timer for scan online process.
        /// </summary>
        /// <param name="invokeId">Invoke id of the "GoOnline" or "GoOffline" FdtInvoke method.</param>
        /// <param name="timeSpan">Duration of the timer in TimeSpan type.</param>
        /// <param name="properties">Collection of additional properties for the timer.</param>
        /// <param name="autoStart">Start timer automatically. If choosen wrong, check also note for timer event handling.</param>
        /// <param name="eventToSet"> The event to set after timerelapse. </param>
        protected void CreateTimer(Guid invokeId, TimeSpan timeSpan, PropertyCollection properties, bool autoStart, AutoResetEvent eventToSet)
        {
            // The invoke id is turned into the timer name. Response handlers look the timer up by
            // their InvokeId, so both must use the same text form of the id.
            this.CreateTimer(invokeId.ToString(), timeSpan, properties, autoStart, eventToSet);
        }

        /// <summary>
        /// Creates a timer for scan online process.
        /// </summary>
        /// <param name="timerName">Name of the timer.</param>
        /// <param name="timeSpan">Duration of the timer in TimeSpan type.</param>
        /// <param name="properties">Collection of additional properties for the timer.</param>
        /// <param name="autoStart">Start timer automatically. If choosen wrong, check also note for timer event handling.</param>
        protected void CreateTimer(string timerName, TimeSpan timeSpan, PropertyCollection properties, bool autoStart)
        {
            this.CreateTimer(timerName, timeSpan, properties, autoStart, null);
        }

        /// <summary>
        /// Creates a timer for scan online process.
        /// </summary>
        /// <param name="timerName">Name of the timer.</param>
        /// <param name="timeSpan">Duration of the timer in TimeSpan type.</param>
        /// <param name="properties">Collection of additional properties for the timer.</param>
        /// <param name="autoStart">Start timer automatically. If choosen wrong, check also note for timer event handling.</param>
        /// <param name="eventToSet"> The event to set after timerelapse. </param>
        protected void CreateTimer(string timerName, TimeSpan timeSpan, PropertyCollection properties, bool autoStart, AutoResetEvent eventToSet)
        {
            // The caller owns the collection, and it is extended in place. Passing null is
            // rejected because the wait handle and any handler data travel inside it.
            if (null == properties)
            {
                throw new ArgumentNullException("properties");
            }

            // The wait handle is stored under a reserved key so it can be recovered when the timer
            // elapses or a response arrives. PropertyCollection is a Hashtable, so a collection
            // that already holds this key makes Add throw.
            if (eventToSet != null)
            {
                properties.Add("[EventToSet]", eventToSet);
            }

            this.Fsm.TimerHandler.CreateTimer(timerName, timeSpan, properties, autoStart);
        }

        /// <summary>
        /// Method to get additional timer properties.
        /// </summary>
        /// <param name="timerName">Name of the timer.</param>
        /// <param name="propertyName">Property name which should be get from timer.</param>
        /// <returns>Object. In case of failure a null object is returned.</returns>
        protected object GetTimerProperty(string timerName, string propertyName)
        {
            // A missing timer or a missing property both yield null, so callers must accept a null
            // result.
            if (false == this.TimerPropertyExists(timerName, propertyName))
            {
                return null;
            }

            return this.Fsm.TimerHandler.GetTimerElapseProperties(timerName)[propertyName];
        }

        /// <summary>
        /// Method to kill a timer.
        /// </summary>
        /// <param name="timerName">Name of the timer.</param>
        protected void KillTimer(string timerName)
        {
            this.Fsm.TimerHandler.KillTimer(timerName);
        }

        /// <summary>
        /// Method to set the timer event after timeout.
        /// </summary>
        /// <param name="timerName">Name of the timer.</param>
        protected void SetTimerEvent(string timerName)
        {
            // The Hashtable indexer returns null for a missing key. A timer created without a wait
            // handle is therefore skipped here rather than failing.
            AutoResetEvent eventToSet = this.Fsm.TimerHandler.GetTimerElapseProperties(timerName)["[EventToSet]"] as AutoResetEvent;
            if (eventToSet != null)
            {
                eventToSet.Set();
            }
        }

        /// <summary>
        /// Method to stop a timer.
        /// </summary>
        /// <param name="timerName">Name of the timer.</param>
        protected void StopTimer(string timerName)
        {
            this.Fsm.TimerHandler.StopTimer(timerName);
        }

        /// <summary>
        /// Method to get whether a timer exists or not.
        /// </summary>
        /// <param name="timerName">Name of the timer.</param>
        /// <returns>True if timer exists, false in other case.</returns>
        protected bool TimerExists(string timerName)
        {
            return this.Fsm.TimerHandler.ContainsTimer(timerName);
        }

        /// <summary>
        /// Method to get whether a specific timer property exists or not.
        /// </summary>
        /// <param name="timerName">Name of the timer</param>
        /// <param name="propertyName">Property name for checking.</param>
        /// <returns>True if property exists in timer, false otherwise (also if timer doesn't exist).</returns>
        protected bool TimerPropertyExists(string timerName, string propertyName)
        {
            // The timer is checked first so the property lookup never runs against a timer that
            // does not exist.
            if (false == this.TimerExists(timerName))
            {
                return false;
            }

            return this.Fsm.TimerHandler.GetTimerElapseProperties(timerName).ContainsKey(propertyName);
        }
        #endregion
    }
}
