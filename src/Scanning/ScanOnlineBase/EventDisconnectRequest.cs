namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase
{
  using System;
  using System.Text;
  using System.Threading;
  using Protocols;
  using Fsm;

  /// <summary>
  ///   Event object to notify the Online Scan State Machine ( <see cref="Scanning.ScanOnlineBase.FsmBase" /> ) that the
  ///   DTM is request to disconnect to the device in order to read information from the physical device block.
  /// </summary>
  [System.CLSCompliant( false )]
  public abstract class EventDisconnectRequest : EventBase
  {
    #region Fields

    /// <summary>
    ///   Unique number assigned to the disconnect request frame
    /// </summary>
    private readonly Guid invokeId = Guid.NewGuid();

    /// <summary>
    ///   AutoResetEvent that is being used to notify about failure or timeout in order to setup the communication from DTM
    ///   to Physical device
    /// </summary>
    private AutoResetEvent eventToSet;

    /// <summary>
    ///   Timespan to wait to get an valid transaction until the initiatd DTM communication is aborted by timeout
    /// </summary>
    private TimeSpan timeoutToWait;

    #endregion

    #region Construction and Destruction

    /// <summary>
    /// Initializes a new instance of the <see cref="EventDisconnectRequest"/> class.
    /// </summary>
    /// <param name="fsm">The FSM.</param>
    /// <param name="timeoutToWait">The timeout to wait.</param>
    /// <param name="eventToSetOnFailureOrTimeout">The event to set on failure or timeout.</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "SetOn", Justification = "OK here." )]
    protected EventDisconnectRequest(FsmBase fsm, TimeSpan timeoutToWait, AutoResetEvent eventToSetOnFailureOrTimeout) :
      base( fsm )
    {
      // Neither argument is validated. EventToSet must be non-null because Execute calls Set on it
      // when the state handler throws.
      TimeoutToWait = timeoutToWait;
      EventToSet = eventToSetOnFailureOrTimeout;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the frame representing the event as string in a protocol specific manner ( Profibus,Foundation Fieldbus,
    /// AS-Interface,...)
    /// </summary>
    /// <value>The fieldbus frame.</value>
    public abstract string FieldbusFrame
    {
      get; 
    }

    /// <summary>
    /// Gets the wait handle to be notified if the communication from the DTM is not able to complete due to a timeout or transaction failure
    /// </summary>
    /// <value>The wait handle to notify.</value>
    public AutoResetEvent EventToSet
    {
      get => eventToSet;
      private set => eventToSet = value;
    }

    /// <summary>
    /// Gets the original invoke id in order to track a transaction that must be repeated.
    /// </summary>
    /// <value>The invoke id.</value>
    public string InvokeId
    {
      get
      {
        // Each event object gets its own GUID, distinct from the connect request's. Repeating a
        // transaction with the same id needs the same instance.
        return this.invokeId.ToString();
      }
    }

    /// <summary>
    /// Gets message string form string.
    /// </summary>
    /// <value>The message.</value>
    public override string Message
    {
      get
      {
        // Includes FieldbusFrame, which the Profibus override builds from the state machine's
        // current communication reference, so the logged frame shows that value at logging time.
        var message = new StringBuilder();
        message.Append( base.Message );
        message.Append( string.Format( 
          System.Globalization.CultureInfo.CurrentUICulture, " InvokeId: {0}", this.invokeId ) );
        message.Append( string.Format( 
          System.Globalization.CultureInfo.CurrentUICulture, ", TimeoutToWait: {0}", TimeoutToWait ) );
        message.Append( string.Format( 
          System.Globalization.CultureInfo.CurrentUICulture, ", FieldbusFrame: {0}", FieldbusFrame ) );
        return message.ToString();
      }
    }

    /// <summary>
    /// Gets the max timespan to wait until the initated request becomes aborted due to timeout
    /// </summary>
    /// <value>The max timespan to wait for the DTM's communication to complete.</value>
    public TimeSpan TimeoutToWait
    {
      get => timeoutToWait;
      private set => timeoutToWait = value;
    }

    #endregion

    #region Public Methods

    /// <summary>
    ///   Executes this event for the given state instance.
    /// </summary>
    /// <param name="fsmState">FSM state to execute upon.</param>
    public override void Execute( IFsmState fsmState )
    {
      // A state not derived from StateBase ignores the request, and EventToSet stays unsignalled.
      var stateBase = fsmState as StateBase;
      if( !( stateBase is null ) )
      {
        try
        {
          // The timeout itself is not enforced here; this method only signals the handle when the
          // handler throws.
          stateBase.OnDisconnectRequest( this );
        }
        catch( Exception )
        {
          // Notify waithandle, since we will not send a default disconnect request to the device
          // but to the DTM process, since it has no information about the connect response that would've notied 
          // the disconnect request.
          this.EventToSet.Set();
          // Notify the hosting environment about the exception
          throw;
        }
      }
    }

    #endregion
  }
}
