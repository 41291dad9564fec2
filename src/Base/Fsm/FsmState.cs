using System;
using LANLAVAN.BRAMENO.EventArguments;

namespace LANLAVAN.BRAMENO.Fsm
{
    /// <summary>
    /// A state of a <see cref="FiniteStateMachine"/>.
    /// </summary>
    public abstract class FsmState : IFsmState
    {
        private readonly FiniteStateMachine stateMachine;

        /// <summary>
        /// Initializes a new instance of the <see cref="FsmState"/> class.
        /// </summary>
        /// <param name="stateMachine">The state machine the state belongs to.</param>
        protected FsmState(FiniteStateMachine stateMachine)
        {
            this.stateMachine = stateMachine;
        }

        /// <summary>
        /// Handles an elapsed timer of the state machine while this state is the current one.
        /// </summary>
        /// <param name="e">The timer that elapsed.</param>
        public virtual void OnTimerEvent(TimerEventArgs e)
        {
        }

        /// <summary>
        /// Makes the registered state of the given type, or of a type derived from it, the current state.
        /// </summary>
        /// <param name="stateType">The type of the new state.</param>
        protected void ChangeState(Type stateType)
        {
            this.stateMachine.ChangeState(stateType);
        }
    }
}
