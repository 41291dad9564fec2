/*
 * Parses the XML frame returned for a data exchange request into device status, communication
 * status, command number and payload. A communication error element takes precedence: its details
 * are stored and reported, and no status is read. Otherwise the status values are read. Command
 * and payload are taken only when the echoed communication reference equals the state machine's
 * current one, and only then is a status error reported. Integers that are never set stay at -1
 * and ByteArray stays empty, so absent values can be told apart from parsed ones.
 */
namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineHart12X
{
    using System;
    using System.Globalization;
    using System.Text;
    using System.Xml;
    using LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase;
    using Properties;

    [global::System.CLSCompliant(false)]
    public class EventTransactionResponse : Scanning.ScanOnlineBase.EventTransactionResponse
    {
        public EventTransactionResponse(FsmHart12X fsm, string invokeId, string fieldbusFrameResponse)
            : base(fsm, invokeId, fieldbusFrameResponse)
        {
            // -1 marks a value not present in the response. ErrorOccurred depends on
            // CommunicationStatus keeping this marker when no CommunicationStatus element arrives.
            DeviceStatus = -1;
            CommunicationStatus = -1;
            Command = -1;
            ByteArray = String.Empty;

            XmlDocument xmlDocument = new XmlDocument();

            XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
            xmlNamespaceManager.AddNamespace("default", "x-schema:FDTHARTCommunicationSchema.xml");
            xmlNamespaceManager.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");

            // Malformed XML throws from LoadXml and aborts construction.
            xmlDocument.LoadXml(fieldbusFrameResponse);

            /*   <FDT xmlns:fdt="x-schema:FDTDataTypesSchema.xml"
                       xmlns="x-schema:FDTHARTCommunicationSchema.xml">
                         <DataExchangeResponse communicationReference="1186314604" >
                           <Status deviceStatus="0" >
                             <CommunicationStatus value="16">response_code=1, additional_status=00h</CommunicationStatus>
                           </Status>
                         </DataExchangeResponse>
                     </FDT>*/

            // look for any communication error in the data class element
            XmlNode xmlNodeCommunicationError = xmlDocument.SelectSingleNode("//default:FDT/fdt:CommunicationError", xmlNamespaceManager) ??
                                                xmlDocument.SelectSingleNode("//FDT/fdt:CommunicationError", xmlNamespaceManager);

            // report any communication error
            if (xmlNodeCommunicationError != null)
            {
                // On this path DeviceStatus, CommunicationStatus, Command and ByteArray keep their
                // -1 and empty defaults.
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

                Fsm.ReportError(String.Format(CultureInfo.InvariantCulture, Resources.TransactionErrorCommunicationError_Tag_, CommunicationError, Tag));
            }
            else
            {
                // look for any communication reference
                XmlNode xmlNodeCommunicationReference = xmlDocument.SelectSingleNode("//default:FDT/default:DataExchangeResponse/@communicationReference", xmlNamespaceManager);
                // The status values are read before the reference is compared. A response for
                // another connection still exposes them.
                XmlNode xmlNodeDeviceStatus = xmlDocument.SelectSingleNode("//default:FDT/default:DataExchangeResponse/default:Status/@deviceStatus", xmlNamespaceManager);
                XmlNode xmlNodeCommunicationStatus = xmlDocument.SelectSingleNode("//default:FDT/default:DataExchangeResponse/default:Status/default:CommunicationStatus/@value", xmlNamespaceManager);

                if (xmlNodeDeviceStatus != null)
                {
                    // int.Parse throws FormatException for text that is not a decimal integer, so
                    // a value such as "0x10" ends construction with an exception.
                    DeviceStatus = int.Parse(xmlNodeDeviceStatus.Value, CultureInfo.InvariantCulture);
                }

                if (xmlNodeCommunicationStatus != null)
                {
                    CommunicationStatus = int.Parse(xmlNodeCommunicationStatus.Value, CultureInfo.InvariantCulture);
                }

                if (xmlNodeCommunicationReference != null)
                {
                    CommunicationReference = xmlNodeCommunicationReference.Value;

                    // This test uses the null-checked fsm argument, not the Fsm property. If the
                    // reference differs, Command stays -1, ByteArray stays empty, DataReceived is
                    // left as the base class set it, and no status error is reported.
                    if (fsm != null && fsm.CommunicationReference == CommunicationReference)
                    {
                        XmlNode xmlNodeCommand = xmlDocument.SelectSingleNode("//default:FDT/default:DataExchangeResponse/@commandNumber", xmlNamespaceManager);
                        XmlNode xmlNodeByteArray = xmlDocument.SelectSingleNode("//default:FDT/default:DataExchangeResponse/fdt:CommunicationData/@byteArray", xmlNamespaceManager);

                        if (xmlNodeCommand != null)
                        {
                            Command = int.Parse(xmlNodeCommand.Value, CultureInfo.InvariantCulture);
                        }

                        if (xmlNodeByteArray != null)
                        {
                            // DataReceived is true whenever the byteArray attribute exists, even
                            // if its value is empty.
                            DataReceived = true;
                            ByteArray = xmlNodeByteArray.Value;
                        }
                        else
                        {
                            DataReceived = false;
                        }

                        // This calls the hiding ErrorOccurred below, so a CommunicationStatus
                        // element that is present counts as an error here.
                        if (ErrorOccurred())
                        {
                            Fsm.ReportError(String.Format(CultureInfo.InvariantCulture, Resources.TransactionErrorDeviceStatus_CommunicationStatus_, DeviceStatus, CommunicationStatus));
                        }
                    }
                }
            }
        }

        #region Properties

        public string ByteArray { get; private set; }
        public int Command { get; private set; }
        public int CommunicationStatus { get; private set; }
        public int DeviceStatus { get; private set; }
        /// <summary>
        /// Extends the base message. When neither command nor payload was parsed, it appends ",
        /// Command: -1, ByteArray: " with nothing after the last colon.
        /// </summary>
        public override string Message
        {
            get
            {
                StringBuilder result = new StringBuilder();

                result.Append(base.Message);
                result.Append(String.Format(CultureInfo.CurrentUICulture, ", Command: {0}", Command));
                result.Append(String.Format(CultureInfo.CurrentUICulture, ", ByteArray: {0}", ByteArray));

                return result.ToString();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Declared with new, so it hides the base method instead of overriding it: code holding a
        /// reference of the base type calls only the base version. Any parsed CommunicationStatus
        /// counts as an error, even 0. For the sample value 16, the check 16 != -1 returns true.
        /// </summary>
        public new bool ErrorOccurred()
        {
            return base.ErrorOccurred() || CommunicationStatus != -1;
        }

        #endregion
    }
}
