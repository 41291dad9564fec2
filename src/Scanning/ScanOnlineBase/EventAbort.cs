namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase
{
  using System.Text;
  using Protocols;
  using Properties;
  using Fsm;

  /// <summary>
  ///   Event object to notify the Online Scan State Machine ( <see cref="Scanning.ScanOnlineBase.FsmBase" /> ) that
  ///   the current scan should be cancelled by an abort request from the
  ///   device DTM
  /// </summary>
  [System.CLSCompliant( false )]
  public class EventAbort : EventBase
  {
    #region Fields

    /// <summary>
    ///   communication reference number of the frame to be aborted as requested from the DTM
    /// </summary>
    private string communicationReference;

    #endregion

    #region Construction and Destruction

    /// <summary>
    ///   Initializes a new instance of the <see cref="EventAbort" /> class.
    /// </summary>
    /// <param name="fsm">The FSM.</param>
    /// <param name="communicationReference">The communication reference.</param>
    public EventAbort( FsmBase fsm, string communicationReference ) :
      base( fsm )
    {
      // Set once here; the private setter keeps the reference fixed for the event's lifetime. It
      // is not checked for null or empty.
      CommunicationReference = communicationReference;
    }

    #endregion

    #region Public Properties

    /// <summary>
    ///   Gets  the  communication reference number of the frame to be aborted as requested from the DTM
    /// </summary>
    /// <value>The communication reference.</value>
    public string CommunicationReference
    {
      get => communicationReference;
      private set => communicationReference = value;
    }

    /// <summary>
    /// Gets message string form string.
    /// </summary>
    /// <value>The message.</value>
    public override string Message
    {
      get
      {
        // Appends to the base text with a leading space, so the log reads the base message
        // followed by the reference.
        var message = new StringBuilder();
        message.Append( base.Message );
        message.Append( string.Format( 
          System.Globalization.CultureInfo.CurrentUICulture, " CommunicationReference: {0}",
            CommunicationReference ) );
        return message.ToString();
      }
    }

    #endregion

    #region Public Methods

    /// <summary>
    ///   Executes this event for the given state instance.
    /// </summary>
    /// <param name="fsmState">FSM state to execute upon.</param>
    public override void Execute( IFsmState fsmState )
    {
      // Only states derived from StateBase handle aborts; any other state silently ignores this
      // event.
      var stateBase = fsmState as StateBase;
      if( !( stateBase is null ) )
      {
        stateBase.OnAbort( this );
      }
    }

    #endregion
  }
}
