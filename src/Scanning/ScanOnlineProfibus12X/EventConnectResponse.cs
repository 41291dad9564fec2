using System.Xml;
using LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase;

namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineProfibus12X
{
  using System;
  using System.Globalization;
  using Properties;
  using Fsm;

  /// <summary>
  ///   Event object to notify the Online Scan State Machine ( <see cref="Scanning.ScanOnlineBase.FsmBase" /> ) that the
  ///   remote device responds to a connect request of the DTM.
  /// </summary>
  [System.CLSCompliant( false )]
  public class EventConnectResponse : Scanning.ScanOnlineBase.EventConnectResponse
  {
    #region Construction and Destruction

    /// <summary>
    ///   Initializes a new instance of the <see cref="LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineProfibus12X.EventConnectResponse" /> class.
    /// </summary>
    /// <param name="fsm">Online FSM that sent this event.</param>
    /// <param name="invokeId">The invoke id.</param>
    /// <param name="fieldbusFrameResponse">The fieldbus frame response.</param>
    public EventConnectResponse(FsmProfibus12X fsm, string invokeId, string fieldbusFrameResponse) : 
      base( fsm, invokeId, fieldbusFrameResponse )
    {
      var xmlDocument = new XmlDocument();
      // No external resources are resolved while loading the device driver's response.
      xmlDocument.XmlResolver = null;
      var namespaceManager = new XmlNamespaceManager( xmlDocument.NameTable );
      namespaceManager.AddNamespace( "default", "x-schema:FDTProfibusDPV1CommunicationSchema.xml" );
      namespaceManager.AddNamespace( "fdt", "x-schema:FDTDataTypesSchema.xml" );

      // Malformed XML throws from this constructor, so no event object is created for such a
      // response.
      xmlDocument.LoadXml( fieldbusFrameResponse );
      XmlNode communicationErrorNode = xmlDocument.SelectSingleNode( 
        "//default:FDT/fdt:CommunicationError", namespaceManager );
      if( communicationErrorNode is null )
      {
        // Test without given namesapce( real live binary doesn't care about namespaces )
        communicationErrorNode = xmlDocument.SelectSingleNode( "//FDT/fdt:CommunicationError", namespaceManager );
      }

      if( !( communicationErrorNode is null ) )
      {
        CommunicationErrorXml = communicationErrorNode.OuterXml;
        // Attributes are unqualified, so they are selected without a prefix. Missing ones leave
        // the empty defaults.
        XmlNode node = communicationErrorNode.SelectSingleNode( "@communicationError", namespaceManager );
        if( !( node is null ) )
        {
          CommunicationError = node.Value;
        }

        node = communicationErrorNode.SelectSingleNode( "@tag", namespaceManager );
        if( !( node is null ) )
        {
          Tag = node.Value;
        }

        // Reported while the event is constructed, before Execute runs, and regardless of which
        // state later receives it.
        this.Fsm.ReportError( string.Format( 
          CultureInfo.CurrentUICulture, Resources.CouldNotConnectToDeviceCommunicationError_Tag_, CommunicationError,
            Tag ) );
      }
      else
      {
        // Read only on success and only under the namespaced path; without it
        // CommunicationReference stays empty.
        XmlNode node = xmlDocument.SelectSingleNode( 
          "//default:FDT/default:ConnectResponse/@communicationReference", namespaceManager );
        if( !( node is null ) )
        {
          CommunicationReference = node.Value;
        }
      }
    }

    #endregion
  }
}
