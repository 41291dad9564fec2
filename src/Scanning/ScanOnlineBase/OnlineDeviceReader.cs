using System;
using System.Globalization;
using System.Threading;
using LANLAVAN.BRAMENO.EventArguments;
using LANLAVAN.BRAMENO.Fdt.Properties;

namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase
{
    /// <summary>
    /// Base class that drives the device between StateCommunicationSet and StateOnline through the
    /// FSM, blocking until each transition ends. A state other than StateCommunicationSet counts as
    /// online.
    /// </summary>
    [CLSCompliant(false)]
    public abstract class OnlineDeviceReader : IDisposable
    {
        private bool disposed;
        public event EventHandler<ProgressStepUpdateEventArgs> ProgressStepUpdate;

        private FsmBase _fsm;
        /// <summary>
        /// Der Wert der Eigenschaft <see cref="GoingOfflineEvent"/>.
        /// </summary>
        private AutoResetEvent _goingOfflineEvent;
        /// <summary>
        /// Der Wert der Eigenschaft <see cref="GoingOnlineEvent"/>.
        /// </summary>
        private AutoResetEvent _goingOnlineEvent;
        /// <summary>
        /// Der Wert der Eigenschaft <see cref="RetryLimit"/>.
        /// </summary>
        private int _retryLimit;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="fsm">FSM</param>
        /// <param name="retryLimit">Retry limit</param>
        protected OnlineDeviceReader(FsmBase fsm, int retryLimit)
        {
            // GoingOnlineEvent mit false anlegen damit der WaitOne nicht nach einem
            // GoOffline gleich weiter macht.
            GoingOnlineEvent = new AutoResetEvent(false);

            // GoingOfflineEvent mit false anlegen damit der WaitOne nicht nach einem
            // GoOnline gleich weiter macht.
            GoingOfflineEvent = new AutoResetEvent(false);

            Fsm = fsm;
            RetryLimit = retryLimit;

            // Subscribed after both events exist, because the handlers call Set on them.
            Fsm.StateChangedEvent += FsmStateChangedEvent;
            Fsm.EventHandlingFailedEvent += FsmEventHandlingFailedEvent;
            Fsm.ProgressStepUpdate += FsmProgressStepUpdate;
        }

        /// <summary>
        /// Destruktor.
        /// </summary>
        ~OnlineDeviceReader()
        {
            Dispose(false);
        }

        /// <summary>
        /// Der Wert der Eigenschaft <see cref="Fsm"/>.
        /// </summary>
        public FsmBase Fsm
        {
            get => _fsm;
            protected set => _fsm = value;
        }

        /// <summary>
        /// AutoResetEvent, das von der FSM ausgelöst wird, wenn das Gerät "offline gehen"
        /// (von Starting nach StateCommunicationSet) fertig ist.
        /// </summary>
        public AutoResetEvent GoingOfflineEvent
        {
            get => _goingOfflineEvent;
            protected set => _goingOfflineEvent = value;
        }

        /// <summary>
        /// AutoResetEvent, das von der FSM ausgelöst wird, wenn das Gerät "online gehen"
        /// (von StateCommunicationSet nach StateOnline) fertig ist.
        /// </summary>
        public AutoResetEvent GoingOnlineEvent
        {
            get => _goingOnlineEvent;
            protected set => _goingOnlineEvent = value;
        }

        /// <summary>
        /// Ist das Gerät gerade offline?
        /// </summary>
        public bool IsOffline => Fsm.IsCurrentState(typeof(StateCommunicationSet));

        /// <summary>
        /// Ist das Gerät gerade online?
        /// </summary>
        public bool IsOnline => !IsOffline;

        /// <summary>
        /// Der Wert von RetryLimit.
        /// </summary>
        public int RetryLimit
        {
            get => _retryLimit;
            protected set => _retryLimit = value;
        }

        /// <summary>
        /// Cleans up resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disconnectet das Gerät (= Elektronisches Messgerät).
        /// </summary>
        /// <returns>true, wenn das Gerät offline ist</returns>
        public bool GoOffline()
        {
            lock (this)
            {
                OnProgressStepUpdateEvent(this, Fsm.DeviceAndActionDescription(Resources.DisconnectingOngoing));

                // Already offline: no request is sent, but the progress message above has still
                // been raised.
                if (Fsm.IsCurrentState(typeof(StateCommunicationSet)))
                    return true;

                // Clears a signal left over from an earlier transition, so WaitOne waits for the
                // outcome of this request.
                GoingOfflineEvent.Reset();

                // Runs RetryLimit + 1 attempts: the first try plus RetryLimit retries. With
                // RetryLimit 3 it sends four disconnect requests and reports retries "1 of 3" to
                // "3 of 3". With a negative limit it sends no request and returns false.
                for (int i = 0; i <= RetryLimit; i++)
                {
                    var goOfflineEvent = Fsm.CreateEventDisconnectRequest(TimeSpan.FromSeconds(30), GoingOfflineEvent);
                    Fsm.ReceiveEvent(goOfflineEvent);

                    // Released by FsmStateChangedEvent when the FSM leaves StateGoingOffline, or
                    // by FsmEventHandlingFailedEvent when the disconnect request fails in
                    // StateOnline. Waking up does not mean success, so the state is checked again
                    // below.
                    GoingOfflineEvent.WaitOne();

                    if (Fsm.IsCurrentState(typeof(StateCommunicationSet)))
                        return true;

                    int cur = i + 1;
                    // After the last attempt no retry follows, so no retry message is raised.
                    if (cur <= RetryLimit)
                    {
                        OnProgressStepUpdateEvent(this,
                            Fsm.DeviceAndActionDescription(string.Format(CultureInfo.CurrentUICulture,
                                Resources.DisconnectingOngoingRetry_Of_, cur, RetryLimit)));
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Connectet das Gerät (= Elektronisches Messgerät).
        /// </summary>
        /// <returns>true, wenn das Gerät online ist</returns>
        public bool GoOnline()
        {
            lock (this)
            {
                OnProgressStepUpdateEvent(this, Fsm.DeviceAndActionDescription(Resources.ConnectingOngoing));

                if (Fsm.IsCurrentState(typeof(StateOnline)))
                    return true;

                GoingOnlineEvent.Reset();

                for (var i = 0; i <= RetryLimit; i++)
                {
                    var goOnlineEvent = Fsm.CreateEventConnectRequest(TimeSpan.FromSeconds(30),
                        GoingOnlineEvent);
                    Fsm.ReceiveEvent(goOnlineEvent);

                    // Set either on leaving StateGoingOnline or when a connect request fails in
                    // StateCommunicationSet. The state check below decides the result.
                    GoingOnlineEvent.WaitOne();

                    if (Fsm.IsCurrentState(typeof(StateOnline)))
                        return true;

                    int cur = i + 1;
                    if (cur <= RetryLimit)
                    {
                        OnProgressStepUpdateEvent(this,
                            Fsm.DeviceAndActionDescription(string.Format(CultureInfo.CurrentUICulture,
                                Resources.ConnectingOngoingRetry_Of_, cur, RetryLimit)));
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Löst das ProgressStepUpdate-Ereignis aus.
        /// </summary>
        /// <param name="sender">Ereignisauslösendes Objekt</param>
        /// <param name="args">ProgressStepUpdate-EventArgs</param>
        internal void OnProgressStepUpdateEvent(object sender, ProgressStepUpdateEventArgs args)
        {
            // Always passes this reader as sender, so updates forwarded from the FSM appear to
            // come from this reader.
            ProgressStepUpdate?.Invoke(this, args);
        }

        /// <summary>
        /// Löst das ProgressStepUpdate-Ereignis aus.
        /// </summary>
        /// <param name="sender">Ereignisauslösendes Objekt</param>
        /// <param name="message">ProgressStepUpdate-Message</param>
        internal void OnProgressStepUpdateEvent(object sender, string message)
        {
            var args = new ProgressStepUpdateEventArgs(message);
            OnProgressStepUpdateEvent(sender, args);
        }

        protected virtual void FsmEventHandlingFailedEvent(object sender,
            EventHandlingFailedEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException(nameof(e));

            // A connect request refused while offline produces no state change. This releases the
            // waiting GoOnline so it can count the attempt as failed.
            if (e.IsCurrentState(typeof(StateCommunicationSet))
                && e.FsmEvent.GetType() == typeof(EventConnectRequest))
            {
                GoingOnlineEvent.Set();
            }

            if (e.IsCurrentState(typeof(StateOnline)) &&
                e.FsmEvent.GetType() == typeof(EventDisconnectRequest))
            {
                GoingOfflineEvent.Set();
            }
        }

        protected virtual void FsmProgressStepUpdate(object sender,
            ProgressStepUpdateEventArgs e)
        {
            OnProgressStepUpdateEvent(sender, e);
        }

        protected virtual void FsmStateChangedEvent(object sender, StateChangedEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException(nameof(e));

            // Signals on leaving the transitional state, whatever state follows. The waiting
            // method checks whether the target state was reached.
            if (e.IsOldState(typeof(StateGoingOnline)))
                GoingOnlineEvent.Set();

            if (e.IsOldState(typeof(StateGoingOffline)))
                GoingOfflineEvent.Set();
        }

        /// <summary>
        /// Cleans up resources.
        /// </summary>
        /// <param name="disposing">Disposing or finalizing</param>
        private void Dispose(bool disposing)
        {
            if (!disposed && disposing)
            {
                // Goes offline while the handlers are still subscribed, because GoOffline waits on
                // events that only those handlers set. Only after that are the handlers removed
                // and the FSM disposed. This does not run when called from the finalizer.
                GoOffline();

                Fsm.StateChangedEvent -= FsmStateChangedEvent;
                Fsm.EventHandlingFailedEvent -= FsmEventHandlingFailedEvent;
                Fsm.ProgressStepUpdate -= FsmProgressStepUpdate;
                Fsm.Dispose();
            }

            // Set on every call, so a second Dispose does nothing.
            disposed = true;
        }
    }
}
