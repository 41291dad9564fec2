/*
 * Builds the XML connect request that asks the HART channel to open a connection to one device.
 * The device is named by the tag and bus address in the state machine's physical device
 * information. The constructor only passes the timeout and failure event to the base class, and
 * FieldbusFrame builds a new document each time it is read.
 */
namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineHart12X
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using System.Xml;
    using LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase;

    [global::System.CLSCompliant(false)]
    public class EventConnectRequest : Scanning.ScanOnlineBase.EventConnectRequest
    {
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "SetOn", Justification = "OK here.")]
        public EventConnectRequest(FsmHart12X fsm, TimeSpan timeoutToWait, AutoResetEvent eventToSetOnFailureOrTimeout)
            : base(fsm, timeoutToWait, eventToSetOnFailureOrTimeout)
        {
        }

        #region EventConnectRequest Members

        public override string FieldbusFrame
        {
            get
            {
                FsmHart12X fsmHart12X = Fsm as FsmHart12X;

                XmlDocument xmlDocument = new XmlDocument();

                // Only an FsmHart12X has the tag and bus address used below. With any other state
                // machine, the getter returns the serialization of an empty document, so the frame
                // has no content.
                if (fsmHart12X == null)
                {
                    return xmlDocument.OuterXml;
                }

                /*   <FDT xmlns:fdt="x-schema:FDTDataTypesSchema.xml"
                       xmlns="x-schema:FDTHARTCommunicationSchema.xml">
                       <ConnectRequest tag="TestDevice001">
                         <ShortAddress shortAddress="11" />
                       </ConnectRequest>
                     </FDT>*/

                XmlDeclaration xmlDeclaration = xmlDocument.CreateXmlDeclaration("1.0", null, null);
                // The document has no root yet, so DocumentElement is null and InsertBefore
                // appends the declaration as the first node, ahead of the root added next.
                xmlDocument.InsertBefore(xmlDeclaration, xmlDocument.DocumentElement);

                // The element is created with a namespace URI but no prefix, so the root
                // serializes with the HART schema as its default namespace.
                XmlElement xmlElementFdt = xmlDocument.CreateElement("FDT", "x-schema:FDTHARTCommunicationSchema.xml");

                xmlElementFdt.SetAttribute("xmlns:fdt", "x-schema:FDTDataTypesSchema.xml");

                xmlDocument.AppendChild(xmlElementFdt);

                XmlElement xmlElementConnectRequest = xmlDocument.CreateElement("ConnectRequest", "x-schema:FDTHARTCommunicationSchema.xml");

                // The tag attribute is put in the data types namespace, the one the root declares
                // for the fdt prefix, not left unqualified.
                xmlElementConnectRequest.SetAttribute("tag", "x-schema:FDTDataTypesSchema.xml", fsmHart12X.PhysicalDeviceInformation.DeviceTag);

                xmlElementFdt.AppendChild(xmlElementConnectRequest);

                XmlElement xmlElementShortAddress = xmlDocument.CreateElement("ShortAddress", "x-schema:FDTHARTCommunicationSchema.xml");

                // BusAddress is written as given. It is not checked or reformatted here.
                xmlElementShortAddress.SetAttribute("shortAddress", fsmHart12X.PhysicalDeviceInformation.BusAddress);

                xmlElementConnectRequest.AppendChild(xmlElementShortAddress);

                return xmlDocument.OuterXml;
            }
        }

        #endregion
    }
}
