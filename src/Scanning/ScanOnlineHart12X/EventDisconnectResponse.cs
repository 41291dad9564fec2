/*
 * Parses the XML frame returned for a disconnect request and records either a communication error
 * or the echoed communication reference. Like the other responses, it does all its work in the
 * constructor once the base class has stored the fsm, invoke id and raw frame. Only the error path
 * reports through the state machine.
 */
namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineHart12X
{
    using System;
    using System.Globalization;
    using System.Xml;
    using Properties;

    [CLSCompliant(false)]
    public class EventDisconnectResponse : Scanning.ScanOnlineBase.EventDisconnectResponse
    {
        public EventDisconnectResponse(FsmHart12X fsm, string invokeId, string fieldbusFrameResponse)
            : base(fsm, invokeId, fieldbusFrameResponse)
        {
            XmlDocument xmlDocument = new XmlDocument();

            // The first error lookup expects FDT in the HART namespace. The second, with an
            // unprefixed FDT, matches a root in no namespace, so frames of either form are
            // accepted.
            XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
            xmlNamespaceManager.AddNamespace("default", "x-schema:FDTHARTCommunicationSchema.xml");
            xmlNamespaceManager.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");

            // Malformed XML throws from LoadXml and aborts construction.
            xmlDocument.LoadXml(fieldbusFrameResponse);

            /*   <FDT xmlns:fdt="x-schema:FDTDataTypesSchema.xml"
                       xmlns="x-schema:FDTHARTCommunicationSchema.xml">
                         <DisconnectResponse communicationReference="11" />
                   </FDT>*/

            // look for any communication error in the data class element
            XmlNode xmlNodeCommunicationError = xmlDocument.SelectSingleNode("//default:FDT/fdt:CommunicationError", xmlNamespaceManager) ??
                                                xmlDocument.SelectSingleNode("//FDT/fdt:CommunicationError", xmlNamespaceManager);

            // report any communication error
            if (xmlNodeCommunicationError != null)
            {
                // The whole error element is kept as XML, so any content beyond the two attributes
                // read below is still available.
                CommunicationErrorXml = xmlNodeCommunicationError.OuterXml;

                XmlNode xmlNodeCommunicationErrorAttribute = xmlNodeCommunicationError.SelectSingleNode("@communicationError", xmlNamespaceManager);

                if (xmlNodeCommunicationErrorAttribute != null)
                {
                    CommunicationError = xmlNodeCommunicationErrorAttribute.Value;
                }

                XmlNode xmlNodeTagAttribute = xmlNodeCommunicationError.SelectSingleNode("@tag", xmlNamespaceManager);

                if (xmlNodeTagAttribute != null)
                {
                    Tag = xmlNodeTagAttribute.Value;
                }

                // The message is formatted with the invariant culture. A missing attribute shows
                // as whatever CommunicationError or Tag held before.
                Fsm.ReportError(String.Format(CultureInfo.InvariantCulture, Resources.CouldNotDisconnectFromDeviceCommunicationError_Tag_, CommunicationError, Tag));
            }
            else
            {
                // look for any communication reference
                XmlNode xmlNodeCommunicationReference = xmlDocument.SelectSingleNode("//default:FDT/default:DisconnectResponse/@communicationReference", xmlNamespaceManager);

                // The echoed reference is only stored. It is not compared with the state machine's
                // own reference here.
                if (xmlNodeCommunicationReference != null)
                {
                    CommunicationReference = xmlNodeCommunicationReference.Value;
                }
            }
        }
    }
}
