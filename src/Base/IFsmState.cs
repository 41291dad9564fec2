namespace LANLAVAN.BRAMENO
{
    /// <summary>
    /// A state of a <see cref="LANLAVAN.BRAMENO.Fsm.FiniteStateMachine"/>, handed to the events it receives.
    /// </summary>
    public interface IFsmState
    {
    }
}
