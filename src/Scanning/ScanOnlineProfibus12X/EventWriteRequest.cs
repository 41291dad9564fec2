/*
 * Requests a PROFIBUS DPV1 write of data to one slot and index. FieldbusFrame builds a
 * WriteRequest XML element carrying the slot, the index and the state machine's current
 * communication reference, with the data in a CommunicationData child. Execute hands the event to
 * StateOnline's write handler when in that state, and otherwise to the base transaction handling.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Threading;
using System.Xml;
using ScanOnlineBase = LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineBase;

namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineProfibus12X
{
   [CLSCompliant(false)]
   public class EventWriteRequest : ScanOnlineBase.EventTransactionRequest
   {
      #region Fields

      /// <summary>
      /// Stored as text and written unchanged into the byteArray attribute; nothing here checks its
      /// format.
      /// </summary>
      private readonly string byteArray;
      private readonly int index;
      private readonly int slot;

      #endregion

      #region Ctors

      public EventWriteRequest(FsmProfibus12X fsm, TimeSpan timeoutToWait, int slot, int index, string byteArray)
         : base(fsm, timeoutToWait)
      {
         this.slot = slot;
         this.index = index;
         this.byteArray = byteArray;
      }

      [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "SetOn", Justification = "OK here.")]
      public EventWriteRequest(FsmProfibus12X fsm, TimeSpan timeoutToWait, AutoResetEvent eventToSetOnFailureOrTimeout, int slot, int index, string byteArray)
         : base(fsm, timeoutToWait, eventToSetOnFailureOrTimeout)
      {
         this.slot = slot;
         this.index = index;
         this.byteArray = byteArray;
      }

      #endregion

      #region Read-Only Properties

      public override string FieldbusFrame
      {
         get
         {
            XmlDocument xmlDoc = new XmlDocument();
            XmlDeclaration xmlDeclaration = xmlDoc.CreateXmlDeclaration("1.0", null, null);
            // DocumentElement is still null, so the declaration is appended as the document's
            // first node.
            xmlDoc.InsertBefore(xmlDeclaration, xmlDoc.DocumentElement);
            XmlElement fdtNode = xmlDoc.CreateElement("FDT", "x-schema:FDTProfibusDPV1CommunicationSchema.xml");
            fdtNode.SetAttribute("xmlns:fdt", "x-schema:FDTDataTypesSchema.xml");
            xmlDoc.AppendChild(fdtNode);
            XmlElement requestNode = xmlDoc.CreateElement("WriteRequest", "x-schema:FDTProfibusDPV1CommunicationSchema.xml");
            requestNode.SetAttribute("slot", string.Format(CultureInfo.InvariantCulture, "{0:d}", slot));
            requestNode.SetAttribute("index", string.Format(CultureInfo.InvariantCulture, "{0:d}", index));
            requestNode.SetAttribute("communicationReference", Fsm.CommunicationReference);
            fdtNode.AppendChild(requestNode);
            // Uses the fdt prefix and the namespace already declared on the root, so the data
            // element belongs to the data-types schema while its parent stays in the communication
            // schema.
            XmlElement dataNode = xmlDoc.CreateElement("fdt", "CommunicationData", "x-schema:FDTDataTypesSchema.xml");
            dataNode.SetAttribute("byteArray", byteArray);
            requestNode.AppendChild(dataNode);
            return xmlDoc.OuterXml;
         }
      }

      #endregion

      #region Overrides

      public override void Execute(IFsmState fsmState)
      {
         // StateOnline is tested first; any other state gets the base behaviour, which passes
         // StateBase states to OnTransactionRequest and signals the failure event if that throws.
         StateOnline stateOnline = fsmState as StateOnline;
         if (stateOnline != null)
         {
            stateOnline.OnWriteRequest(this);
         }
         else
         {
            base.Execute(fsmState);
         }
      }

      #endregion
   }
}
