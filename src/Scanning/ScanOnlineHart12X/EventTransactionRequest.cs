/*
 * Builds the XML data exchange request that sends one HART command, with an optional payload, over
 * the connection named by the state machine's communication reference. The four constructors
 * differ in two ways: whether a failure or timeout event is passed to the base class, and whether
 * a payload string is given. Without a payload, ByteArray is null. FieldbusFrame builds the frame
 * from Command, ByteArray and the reference at the moment it is read.
 */
namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineHart12X
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Threading;
    using System.Xml;
    using LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase;

    [global::System.CLSCompliant(false)]
    public class EventTransactionRequest : Scanning.ScanOnlineBase.EventTransactionRequest
    {
        /// <summary>
        /// No payload is given: ByteArray stays null and the frame gets no CommunicationData
        /// element.
        /// </summary>
        public EventTransactionRequest(FsmHart12X fsm, TimeSpan timeoutToWait, int command)
            : base(fsm, timeoutToWait)
        {
            Command = command;
            ByteArray = null;
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "SetOn", Justification = "OK here.")]
        public EventTransactionRequest(FsmHart12X fsm, TimeSpan timeoutToWait, AutoResetEvent eventToSetOnFailureOrTimeout, int command)
            : base(fsm, timeoutToWait, eventToSetOnFailureOrTimeout)
        {
            Command = command;
            ByteArray = null;
        }

        /// <summary>
        /// The payload string is stored as given and written out unchanged. It is not validated
        /// here.
        /// </summary>
        public EventTransactionRequest(FsmHart12X fsm, TimeSpan timeoutToWait, int command, string byteArray)
            : base(fsm, timeoutToWait)
        {
            Command = command;
            ByteArray = byteArray;
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "SetOn", Justification = "OK here.")]
        public EventTransactionRequest(FsmHart12X fsm, TimeSpan timeoutToWait, AutoResetEvent eventToSetOnFailureOrTimeout, int command, string byteArray)
            : base(fsm, timeoutToWait, eventToSetOnFailureOrTimeout)
        {
            Command = command;
            ByteArray = byteArray;
        }

        #region Properties

        /// <summary>
        /// Null means no payload. An empty string still produces a CommunicationData element with
        /// an empty byteArray attribute.
        /// </summary>
        public string ByteArray { get; private set; }
        public int Command { get; private set; }

        #endregion

        #region EventTransactionRequest Members

        public override string FieldbusFrame
        {
            get
            {
                XmlDocument xmlDocument = new XmlDocument();

                XmlDeclaration xmlDeclaration = xmlDocument.CreateXmlDeclaration("1.0", null, null);
                // With no root yet, the declaration becomes the document's first node.
                xmlDocument.InsertBefore(xmlDeclaration, xmlDocument.DocumentElement);

                /*   <FDT xmlns:fdt="x-schema:FDTDataTypesSchema.xml"
                       xmlns="x-schema:FDTHARTCommunicationSchema.xml">
                         <DataExchangeRequest commandNumber="20" communicationReference="1186314604">
                           <fdt:CommunicationData byteArray="0000000153454E534F5231" />
                         </DataExchangeRequest>
                     </FDT>*/

                XmlElement xmlElementFdt = xmlDocument.CreateElement("FDT", "x-schema:FDTHARTCommunicationSchema.xml");

                xmlElementFdt.SetAttribute("xmlns:fdt", "x-schema:FDTDataTypesSchema.xml");

                xmlDocument.AppendChild(xmlElementFdt);

                XmlElement xmlElementDataExchangeRequest = xmlDocument.CreateElement("DataExchangeRequest", "x-schema:FDTHARTCommunicationSchema.xml");

                // Formatted as a decimal with the invariant culture. Command 20 becomes "20", and
                // a negative value keeps a plain minus sign whatever the current culture is.
                xmlElementDataExchangeRequest.SetAttribute("commandNumber", String.Format(CultureInfo.InvariantCulture, "{0:d}", Command));
                // The reference is read when the frame is built. If the same request object is
                // sent after the state machine's reference changes, it carries the new value.
                xmlElementDataExchangeRequest.SetAttribute("communicationReference", Fsm.CommunicationReference);

                xmlElementFdt.AppendChild(xmlElementDataExchangeRequest);

                if (ByteArray != null)
                {
                    // The explicit fdt prefix puts this element in the data types namespace under
                    // the prefix the root already declares. Its parent stays in the HART default
                    // namespace.
                    XmlElement xmlElementCommunicationData = xmlDocument.CreateElement("fdt", "CommunicationData", "x-schema:FDTDataTypesSchema.xml");

                    xmlElementCommunicationData.SetAttribute("byteArray", ByteArray);

                    xmlElementDataExchangeRequest.AppendChild(xmlElementCommunicationData);
                }

                return xmlDocument.OuterXml;
            }
        }

        #endregion
    }
}
