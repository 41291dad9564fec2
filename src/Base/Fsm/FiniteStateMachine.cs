using System;
using System.Collections.Generic;
using System.Linq;
using LANLAVAN.BRAMENO.EventArguments;

namespace LANLAVAN.BRAMENO.Fsm
{
    /// <summary>
    /// Base of a finite state machine. Events are handled one at a time, each to completion in the
    /// current state: an event received while another is being handled (for example an answer that
    /// arrives inside the request call) is queued and handled after it. Elapsed timers are handled
    /// the same way, by the current state's timer handler.
    /// </summary>
    public abstract class FiniteStateMachine : IDisposable
    {
        private readonly IReportError reportError;

        private readonly List<FsmState> states = new List<FsmState>();

        private readonly Queue<Action> pending = new Queue<Action>();

        private bool handling;

        private bool disposed;

        private FsmState currentState;

        /// <summary>
        /// Initializes a new instance of the <see cref="FiniteStateMachine"/> class.
        /// </summary>
        /// <param name="reportError">Where errors are reported; may be <c>null</c>.</param>
        protected FiniteStateMachine(IReportError reportError)
        {
            this.reportError = reportError;
            this.TimerHandler = new TimerHandler(this.OnTimerElapsed);
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="FiniteStateMachine"/> class.
        /// </summary>
        ~FiniteStateMachine()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Raised after the current state changed.
        /// </summary>
        public event EventHandler<StateChangedEventArgs> StateChangedEvent;

        /// <summary>
        /// Raised when handling an event threw an exception.
        /// </summary>
        public event EventHandler<EventHandlingFailedEventArgs> EventHandlingFailedEvent;

        /// <summary>
        /// Raised when the state machine reports a step of its progress.
        /// </summary>
        public event EventHandler<ProgressStepUpdateEventArgs> ProgressStepUpdate;

        /// <summary>
        /// Gets the timers of the state machine, named by the states.
        /// </summary>
        public TimerHandler TimerHandler { get; private set; }

        /// <summary>
        /// Registers the states and sets the initial state.
        /// </summary>
        public void Initialize()
        {
            this.RegisterAllStates();
        }

        /// <summary>
        /// Gets whether the current state is of the given type or of a type derived from it.
        /// </summary>
        /// <param name="stateType">The type of state.</param>
        /// <returns><c>true</c> if the current state is of that type.</returns>
        public bool IsCurrentState(Type stateType)
        {
            return stateType != null && stateType.IsInstanceOfType(this.currentState);
        }

        /// <summary>
        /// Handles an event in the current state, or queues it if another event is being handled.
        /// </summary>
        /// <param name="fsmEvent">The event.</param>
        public void ReceiveEvent(FsmEvent fsmEvent)
        {
            if (fsmEvent == null)
            {
                throw new ArgumentNullException("fsmEvent");
            }

            this.Enqueue(() => this.Handle(fsmEvent, () => fsmEvent.Execute(this.currentState)));
        }

        /// <summary>
        /// Reports an error to the one given at construction.
        /// </summary>
        /// <param name="description">The text of the error.</param>
        public void ReportError(string description)
        {
            if (this.reportError != null)
            {
                this.reportError.ReportError(description);
            }
        }

        /// <summary>
        /// Kills all timers and releases what the derived class holds.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Makes the registered state of the given type, or of a type derived from it, the current
        /// state and raises <see cref="StateChangedEvent"/>.
        /// </summary>
        /// <param name="stateType">The type of the new state.</param>
        internal void ChangeState(Type stateType)
        {
            FsmState newState = this.states.FirstOrDefault(s => s.GetType() == stateType)
                ?? this.states.FirstOrDefault(stateType.IsInstanceOfType);
            if (newState == null)
            {
                throw new InvalidOperationException("No state of type " + stateType.FullName + " is registered.");
            }

            FsmState oldState = this.currentState;
            this.currentState = newState;
            var handler = this.StateChangedEvent;
            if (handler != null)
            {
                handler(this, new StateChangedEventArgs(oldState));
            }
        }

        /// <summary>
        /// Registers the states (<see cref="RegisterState"/>) and sets the initial one (<see cref="InitState"/>).
        /// </summary>
        protected abstract void RegisterAllStates();

        /// <summary>
        /// Registers a state.
        /// </summary>
        /// <param name="state">The state.</param>
        protected void RegisterState(FsmState state)
        {
            this.states.Add(state);
        }

        /// <summary>
        /// Sets the initial state, without raising <see cref="StateChangedEvent"/>.
        /// </summary>
        /// <param name="stateType">The type of the initial state.</param>
        protected void InitState(Type stateType)
        {
            this.currentState = this.states.FirstOrDefault(s => s.GetType() == stateType)
                ?? this.states.First(stateType.IsInstanceOfType);
        }

        /// <summary>
        /// Releases what the derived class holds.
        /// </summary>
        /// <param name="disposing"><c>true</c> from <see cref="Dispose()"/>, <c>false</c> from the finalizer.</param>
        protected abstract void InternalDispose(bool disposing);

        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                this.disposed = true;
                if (disposing)
                {
                    this.TimerHandler.Dispose();
                }

                this.InternalDispose(disposing);
            }
        }

        private void OnTimerElapsed(TimerEventArgs e)
        {
            this.Enqueue(() =>
            {
                // A timer stopped or killed after it elapsed, e.g. by the answer it waited for, is not handled.
                if (this.TimerHandler.IsRunning(e.Hint.Name))
                {
                    this.Handle(null, () => this.currentState.OnTimerEvent(e));
                }
            });
        }

        private void Handle(FsmEvent fsmEvent, Action action)
        {
            FsmState state = this.currentState;
            try
            {
                action();
            }
            catch (System.Exception exception)
            {
                this.ReportError((fsmEvent != null ? fsmEvent.Message : "Timer") + " " + exception.Message);
                var handler = this.EventHandlingFailedEvent;
                if (handler != null && fsmEvent != null)
                {
                    handler(this, new EventHandlingFailedEventArgs(fsmEvent, state));
                }
            }
        }

        private void Enqueue(Action work)
        {
            lock (this.pending)
            {
                this.pending.Enqueue(work);
                if (this.handling)
                {
                    return;
                }

                this.handling = true;
            }

            while (true)
            {
                Action next;
                lock (this.pending)
                {
                    if (this.pending.Count == 0)
                    {
                        this.handling = false;
                        return;
                    }

                    next = this.pending.Dequeue();
                }

                next();
            }
        }
    }
}
