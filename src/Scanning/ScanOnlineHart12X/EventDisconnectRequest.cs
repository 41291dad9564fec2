/*
 * Builds the XML disconnect request that asks the channel to close the connection named by the
 * state machine's communication reference. FieldbusFrame builds a new document on every read. The
 * frame therefore carries the reference held at that moment, not the one held when the object was
 * constructed.
 */
namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineHart12X
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using System.Xml;
    using LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase;

    [global::System.CLSCompliant(false)]
    public class EventDisconnectRequest : Scanning.ScanOnlineBase.EventDisconnectRequest
    {
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "SetOn", Justification = "OK here.")]
        public EventDisconnectRequest(FsmHart12X fsm, TimeSpan timeoutToWait, AutoResetEvent eventToSetOnFailureOrTimeout)
            : base(fsm, timeoutToWait, eventToSetOnFailureOrTimeout)
        {
        }

        #region EventDisconnectRequest Members

        public override string FieldbusFrame
        {
            get
            {
                XmlDocument xmlDocument = new XmlDocument();

                /*   <FDT xmlns:fdt="x-schema:FDTDataTypesSchema.xml"
                       xmlns="x-schema:FDTHARTCommunicationSchema.xml">
                       <DisconnectRequest communicationReference="11" />
                     </FDT>*/

                XmlDeclaration xmlDeclaration = xmlDocument.CreateXmlDeclaration("1.0", null, null);
                // With no root yet, the declaration is appended as the document's first node.
                xmlDocument.InsertBefore(xmlDeclaration, xmlDocument.DocumentElement);

                XmlElement xmlElementFdt = xmlDocument.CreateElement("FDT", "x-schema:FDTHARTCommunicationSchema.xml");

                xmlElementFdt.SetAttribute("xmlns:fdt", "x-schema:FDTDataTypesSchema.xml");

                xmlDocument.AppendChild(xmlElementFdt);

                XmlElement xmlElementDisconnectRequest = xmlDocument.CreateElement("DisconnectRequest", "x-schema:FDTHARTCommunicationSchema.xml");

                // The reference is copied from the state machine. The frame has no tag or address,
                // so the reference alone identifies the connection to close.
                xmlElementDisconnectRequest.SetAttribute("communicationReference", Fsm.CommunicationReference);

                xmlElementFdt.AppendChild(xmlElementDisconnectRequest);

                return xmlDocument.OuterXml;
            }
        }

        #endregion
    }
}
