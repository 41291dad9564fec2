/*
 * Parses the XML frame returned for a connect request and records either a communication error or
 * the communication reference the channel returned. All parsing runs in the constructor after the
 * base class has stored the fsm, the invoke id and the raw frame, so the properties are filled
 * once the object exists. An error is also passed to the state machine's error reporter, and a
 * success does not touch it.
 */
namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineHart12X
{
    using System;
    using System.Globalization;
    using System.Xml;
    using Properties;

    [CLSCompliant(false)]
    public class EventConnectResponse : Scanning.ScanOnlineBase.EventConnectResponse
    {
        public EventConnectResponse(FsmHart12X fsm, string invokeId, string fieldbusFrameResponse)
            : base(fsm, invokeId, fieldbusFrameResponse)
        {
            XmlDocument xmlDocument = new XmlDocument();

            // The prefixes exist only for XPath. 'default' stands for the HART schema namespace
            // that FDT and ConnectResponse carry as their default namespace, and XPath cannot
            // match such elements without a prefix.
            XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
            xmlNamespaceManager.AddNamespace("default", "x-schema:FDTHARTCommunicationSchema.xml");
            xmlNamespaceManager.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");

            // Malformed XML makes LoadXml throw, and the exception leaves the constructor.
            xmlDocument.LoadXml(fieldbusFrameResponse);

            /*   <FDT xmlns:fdt="x-schema:FDTDataTypesSchema.xml"
                       xmlns="x-schema:FDTHARTCommunicationSchema.xml"> 
                      <ConnectResponse communicationReference="11" />
                  </FDT>*/

            // look for any communication error in the data class element
            XmlNode xmlNodeCommunicationError = xmlDocument.SelectSingleNode("//default:FDT/fdt:CommunicationError", xmlNamespaceManager) ??
                                                xmlDocument.SelectSingleNode("//FDT/fdt:CommunicationError", xmlNamespaceManager);

            // report any communication error
            if (xmlNodeCommunicationError != null)
            {
                CommunicationErrorXml = xmlNodeCommunicationError.OuterXml;

                // Unprefixed attribute names match only attributes in no namespace. A missing
                // attribute leaves CommunicationError or Tag as the base class set it.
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

                // This message uses the current UI culture. The disconnect and transaction
                // responses format theirs with the invariant culture.
                Fsm.ReportError(String.Format(CultureInfo.CurrentUICulture, Resources.CouldNotConnectToDeviceCommunicationError_Tag_, CommunicationError, Tag));
            }
            else
            {
                // look for any communication reference
                XmlNode xmlNodeCommunicationReference = xmlDocument.SelectSingleNode("//default:FDT/default:ConnectResponse/@communicationReference", xmlNamespaceManager);

                // Without the attribute, CommunicationReference keeps whatever value the base
                // constructor gave it.
                if (xmlNodeCommunicationReference != null)
                {
                    CommunicationReference = xmlNodeCommunicationReference.Value;
                }
            }
        }
    }
}
