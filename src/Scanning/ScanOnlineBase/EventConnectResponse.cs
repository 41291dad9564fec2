namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase
{
  using System.Text;
  using Protocols;
  using Properties;
  using Fsm;

  /// <summary>
  ///   Event object to notify the Online Scan State Machine ( <see cref="Scanning.ScanOnlineBase.FsmBase" /> ) that the
  ///   remote device responds to a connect request of the DTM.
  /// </summary>
  [System.CLSCompliant( false )]
  public class EventConnectResponse : EventBase
  {
    #region Fields

    /// <summary>
    ///   communication error code as string
    /// </summary>
    private string communicationError;

    /// <summary>
    ///   communication error frame as xml string
    /// </summary>
    private string communicationErrorXml;

    /// <summary>
    ///   communication reference number as string
    /// </summary>
    private string communicationReference;

    /// <summary>
    ///   fieldbus frame as xml string
    /// </summary>
    private string fieldbusFrameResponse;

    /// <summary>
    ///   Unique number assigned to the query request frame
    /// </summary>
    private string invokeId;

    private string tag;

    #endregion

    #region Construction and Destruction

    /// <summary>
    ///   Initializes a new instance of the <see cref="EventConnectResponse" /> class.
    /// </summary>
    /// <param name="fsm">Online FSM that sent this event.</param>
    /// <param name="invokeId">The invoke id.</param>
    /// <param name="fieldbusFrameResponse">The fieldbus frame response.</param>
    public EventConnectResponse( FsmBase fsm, string invokeId, string fieldbusFrameResponse ) :
      base( fsm )
    {
      // All strings start empty so CommunicationErrorOccurred and Message never meet null unless a
      // derived class sets one. The Profibus subclass fills them in its own constructor body,
      // which runs after this one.
      Tag = string.Empty;
      CommunicationReference = string.Empty;
      CommunicationErrorXml = string.Empty;
      CommunicationError = string.Empty;
      // InvokeId and the raw response are stored as passed and not checked, so they may be null.
      InvokeId = invokeId;
      FieldbusFrameResponse = fieldbusFrameResponse;
    }

    #endregion

    #region Public Properties

    /// <summary>
    ///   Gets a value indicating whether [communication error occurred].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [communication error occurred]; otherwise, <c>false</c>.
    /// </value>
    public bool CommunicationErrorOccurred
    {
      get
      {
        // An error is keyed on the error frame, not on the code: a CommunicationError element
        // without a code attribute still counts, with CommunicationError left empty. Derived
        // classes must not set CommunicationErrorXml to null, since Length is read here.
        return CommunicationErrorXml.Length > 0;
      }
    }

    /// <summary>
    ///   Gets or sets communication error code as string
    /// </summary>
    /// <value>The communication error.</value>
    public string CommunicationError
    {
      get => communicationError;
      protected set => communicationError = value;
    }

    /// <summary>
    ///   Gets or sets communication error frame as xml string
    /// </summary>
    /// <value>The communication error as xml string.</value>
    public string CommunicationErrorXml
    {
      get => communicationErrorXml;
      protected set => communicationErrorXml = value;
    }

    /// <summary>
    ///   Gets or sets communication reference number as string
    /// </summary>
    /// <value>The communication reference.</value>
    public string CommunicationReference
    {
      get => communicationReference;
      // Empty unless a derived class finds one in the response; an empty value means no connection
      // reference was received.
      protected set => communicationReference = value;
    }

    /// <summary>
    ///   Gets or sets fieldbus frame as xml string
    /// </summary>
    /// <value>The fieldbus frame response.</value>
    public string FieldbusFrameResponse
    {
      get => fieldbusFrameResponse;
      private set => fieldbusFrameResponse = value;
    }

    /// <summary>
    ///   Gets or sets the original invoke id, unique number assigned to the query request frame
    /// </summary>
    /// <value>The invoke id.</value>
    public string InvokeId
    {
      get => invokeId;
      private set => invokeId = value;
    }

    /// <summary>
    /// Gets message string form string.
    /// </summary>
    /// <value>The message.</value>
    public override string Message
    {
      get
      {
        var message = new StringBuilder();
        message.Append( base.Message );
        message.Append( string.Format( 
          System.Globalization.CultureInfo.CurrentUICulture, " InvokeId: {0}", InvokeId ) );
        // Logs the full error frame under CommError rather than just the code.
        message.Append( string.Format( 
          System.Globalization.CultureInfo.CurrentUICulture, ", CommError: {0}", CommunicationErrorXml ) );
        message.Append( string.Format( 
          System.Globalization.CultureInfo.CurrentUICulture, ", CommReference: {0}", CommunicationReference ) );
        message.Append( string.Format( 
          System.Globalization.CultureInfo.CurrentUICulture, ", Response: {0}", FieldbusFrameResponse ) );
        return message.ToString();
      }
    }

    /// <summary>
    ///   Gets or sets optional tag to identify the device block if communication error occured.
    /// </summary>
    /// <value>The tag.</value>
    public string Tag
    {
      get => tag;
      protected set => tag = value;
    }

    #endregion

    #region Public Methods

    /// <summary>
    ///   Executes this event for the given state instance.
    /// </summary>
    /// <param name="fsmState">FSM state to execute upon.</param>
    public override void Execute( IFsmState fsmState )
    {
      // Only StateBase states react; others drop the response without any side effect.
      var stateBase = fsmState as StateBase;
      if( !( stateBase is null ) )
      {
        stateBase.OnConnectResponse( this );
      }
    }

    #endregion
  }
}
