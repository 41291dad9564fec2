namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase
{
  using Protocols;
  using Fsm;

  /// <summary>
  ///   Base object for different events in the Online Scan to be used by the
  ///   Online Scan State Machine ( <see cref="Scanning.ScanOnlineBase.FsmBase" /> )
  /// </summary>
  [System.CLSCompliant( false )]
  public abstract class EventBase : FsmEvent
  {
    #region Fields

    private readonly FsmBase fsm;

    #endregion

    #region Construction and Destruction

    /// <summary>
    /// Internal, so only this assembly can derive events. The state machine is not checked for
    /// null; Profibus frame builders yield an empty document when it is not the expected type.
    /// </summary>
    internal EventBase( FsmBase fsm )
    {
      this.fsm = fsm;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets as protocol specific Online Scan State Machine associated with this event object
    /// </summary>
    /// <value>The online scan state mashine associated with this event</value>
    public FsmBase Fsm
    {
      get
      {
        return fsm;
      }
    }


    #endregion
  }
}
