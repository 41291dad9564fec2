namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineProfibus12X
{
  using System;
  using Protocols;
  using Scanning.ScanOnlineBase;
  using Fsm;

  /// <summary>
  ///   Event object to notify the Online Scan State Machine ( <see cref="Scanning.ScanOnlineBase.FsmBase" /> ) that the
  ///   DTM is request to connect to the device in order to read information from the physical device block.
  /// </summary>
  [System.CLSCompliant( false )]
  public class EventConnectRequest : Scanning.ScanOnlineBase.EventConnectRequest
  {
    #region Construction and Destruction

    /// <summary>Initializes a new instance of the <see cref="T:LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineProfibus12X.EventConnectRequest" /> class.</summary>
    /// <param name="fsm">Online FSM that sent this event.</param>
    /// <param name="timeoutToWait">The timeout to wait.</param>
    /// <param name="eventToSetOnFailureOrTimeout">The event to set on failure or timeout.</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "SetOn", Justification = "OK here." )]
    public EventConnectRequest(FsmProfibus12X fsm, TimeSpan timeoutToWait, System.Threading.AutoResetEvent eventToSetOnFailureOrTimeout) :
      base( fsm, timeoutToWait, eventToSetOnFailureOrTimeout )
    {
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets  the connect request frame <see cref="Scanning.ScanOnlineBase.EventConnectRequest.FieldbusFrame "/>as Profibus specific Connect request frame document.
    /// </summary>
    /// <value>The fieldbus frame.</value>
    public override string FieldbusFrame
    {
      get
      {
        var fsm = Fsm as FsmProfibus12X;
        var xmlDocument = new System.Xml.XmlDocument();
        // Without a Profibus state machine there is no bus address, so the result is the outer XML
        // of an empty document, with no declaration and no root.
        if( fsm is null )
        {
          return xmlDocument.OuterXml;
        }

        System.Xml.XmlDeclaration xmlDeclaration = xmlDocument.CreateXmlDeclaration( "1.0", null, null );
        // The document is still empty, so inserting before a null DocumentElement places the
        // declaration first, ahead of the root appended next.
        xmlDocument.InsertBefore( xmlDeclaration, xmlDocument.DocumentElement );
        System.Xml.XmlElement rootElement = xmlDocument.CreateElement( "FDT", "x-schema:FDTProfibusDPV1CommunicationSchema.xml" );
        rootElement.SetAttribute( "xmlns:fdt", "x-schema:FDTDataTypesSchema.xml" );
        xmlDocument.AppendChild( rootElement );
        // Created in the same namespace as the root so it serializes without its own namespace
        // declaration. The api attribute is always 0 in this frame.
        System.Xml.XmlElement connectIndicateElement = xmlDocument.CreateElement( 
          "ConnectRequest", "x-schema:FDTProfibusDPV1CommunicationSchema.xml" );
        connectIndicateElement.SetAttribute( "api", "0" );
        connectIndicateElement.SetAttribute( "busAddress", fsm.PhysicalDeviceInformation.BusAddress );

        rootElement.AppendChild( connectIndicateElement );
        return xmlDocument.OuterXml;
      }
    }

    #endregion
  }
}
