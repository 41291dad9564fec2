namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineProfibus12X
{
  using System;
  using Protocols;
  using Scanning.ScanOnlineBase;
  using Fsm;

  /// <summary>
  ///   Event object to notify the Online Scan State Machine ( <see cref="Scanning.ScanOnlineBase.FsmBase" /> ) that the
  ///   DTM is request to disconnect to the device.
  /// </summary>
  [System.CLSCompliant( false )]
  public class EventDisconnectRequest : Scanning.ScanOnlineBase.EventDisconnectRequest
  {
    #region Construction and Destruction

    /// <summary>
    /// Initializes a new instance of the <see cref="EventDisconnectRequest"/> class.
    /// </summary>
    /// <param name="fsm">The FSM.</param>
    /// <param name="timeoutToWait">The timeout to wait.</param>
    /// <param name="eventToSetOnFailureOrTimeout">The event to set on failure or timeout.</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "SetOn", Justification = "OK here." )]
    public EventDisconnectRequest(FsmProfibus12X fsm, TimeSpan timeoutToWait, System.Threading.AutoResetEvent eventToSetOnFailureOrTimeout) :
      base( fsm, timeoutToWait, eventToSetOnFailureOrTimeout )
    {
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets  the disconnect request frame <see cref="Scanning.ScanOnlineBase.EventDisconnectRequest.FieldbusFrame "/>as Profibus specific disconnect request frame document.
    /// </summary>
    /// <value>The fieldbus frame.</value>
    public override string FieldbusFrame
    {
      get
      {
        var fsm = Fsm as FsmProfibus12X;
        var xmlDocument = new System.Xml.XmlDocument();
        // Without a Profibus state machine there is neither bus address nor communication
        // reference, so an empty document's outer XML is returned.
        if( fsm is null )
        {
          return xmlDocument.OuterXml;
        }

        System.Xml.XmlDeclaration xmlDeclaration = xmlDocument.CreateXmlDeclaration( "1.0", null, null );
        // Inserted while the document is empty, so the declaration ends up before the root element
        // appended next.
        xmlDocument.InsertBefore( xmlDeclaration, xmlDocument.DocumentElement );
        System.Xml.XmlElement rootElement = xmlDocument.CreateElement( "FDT", "x-schema:FDTProfibusDPV1CommunicationSchema.xml" );
        rootElement.SetAttribute( "xmlns:fdt", "x-schema:FDTDataTypesSchema.xml" );
        xmlDocument.AppendChild( rootElement );
        System.Xml.XmlElement connectIndicateElement = xmlDocument.CreateElement( 
          "DisconnectRequest", "x-schema:FDTProfibusDPV1CommunicationSchema.xml" );
        connectIndicateElement.SetAttribute( "api", "0" );
        connectIndicateElement.SetAttribute( "busAddress", fsm.PhysicalDeviceInformation.BusAddress );
        // Taken from the state machine each time the frame is read, so it must still hold the
        // reference from the connect response. Message reads this property and uses the same
        // value.
        connectIndicateElement.SetAttribute( "communicationReference", fsm.CommunicationReference );

        rootElement.AppendChild( connectIndicateElement );
        return xmlDocument.OuterXml;
      }
    }

    #endregion
  }
}
