/*
 * Parses the PROFIBUS DPV1 disconnect response XML in the constructor and fills the base
 * properties from it. A CommunicationError element under FDT marks a failure: its XML, error text
 * and tag are copied and reported to the state machine. Otherwise the communication reference is
 * read from the DisconnectResponse element.
 */
using System;
using System.Globalization;
using System.Xml;
using ScanOnlineBase = LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase;

namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineProfibus12X
{
   [CLSCompliant(false)]
   public class EventDisconnectResponse : ScanOnlineBase.EventDisconnectResponse
   {
      public EventDisconnectResponse(FsmProfibus12X fsm, string invokeId, string fieldbusFrameResponse) 
         : base(fsm, invokeId, fieldbusFrameResponse)
      {
         // Schema namespaces.
         XmlDocument xmlDoc = new XmlDocument();
         XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
         nsmgr.AddNamespace("default", "x-schema:FDTProfibusDPV1CommunicationSchema.xml");
         nsmgr.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");

         // Malformed response text throws here, so the event is never built.
         xmlDoc.LoadXml(fieldbusFrameResponse);

         // Check for a communication error.
         XmlNode commError = xmlDoc.SelectSingleNode("//default:FDT/fdt:CommunicationError", nsmgr);
         if (commError == null)
         {
            // Fallback for a response whose FDT root has no namespace; an unprefixed name in XPath
            // matches only elements in no namespace.
            commError = xmlDoc.SelectSingleNode("//FDT/fdt:CommunicationError", nsmgr);
         }
         if (commError != null)
         {
            CommunicationErrorXml = commError.OuterXml;

            XmlNode commErrorAttr = commError.SelectSingleNode("@communicationError", nsmgr);
            if (commErrorAttr != null)
            {
               CommunicationError = commErrorAttr.Value;
            }

            XmlNode tagAttr = commError.SelectSingleNode("@tag", nsmgr);
            if (tagAttr != null)
            {
               Tag = tagAttr.Value;
            }

            Fsm.ReportError(string.Format(CultureInfo.CurrentUICulture, Properties.Resources.CouldNotDisconnectFromDeviceCommunicationError_Tag_, CommunicationError, Tag));
         }
         else
         {
            // Get the communication reference.
            XmlNode commRefAttr = xmlDoc.SelectSingleNode("//default:FDT/default:DisconnectResponse/@communicationReference", nsmgr);
            // The reference is looked up only under the namespaced root, so a namespace-less
            // response without an error leaves CommunicationReference empty.
            if (commRefAttr != null)
            {
               CommunicationReference = commRefAttr.Value;
            }
         }
      }
   }
}
