/*
 * Requests a PROFIBUS DPV1 read of one slot and index. FieldbusFrame builds the ReadRequest XML
 * from the stored slot and index and the state machine's current communication reference. Execute
 * gives the event to StateOnline's read handler when the machine is in that state, and otherwise
 * falls back to the base transaction handling.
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
   public class EventReadRequest : ScanOnlineBase.EventTransactionRequest
   {
      #region Fields

      /// <summary>
      /// Kept only for the Identifier property; it is not written into the frame.
      /// </summary>
      private readonly string identifier;
      private readonly int index;
      private readonly int slot;

      #endregion

      #region Ctors

      public EventReadRequest(FsmProfibus12X fsm, TimeSpan timeoutToWait, string identifier, int slot, int index)
         : base(fsm, timeoutToWait)
      {
         this.identifier = identifier;
         this.slot = slot;
         this.index = index;
      }

      [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "SetOn", Justification = "OK here.")]
      public EventReadRequest(FsmProfibus12X fsm, TimeSpan timeoutToWait, AutoResetEvent eventToSetOnFailureOrTimeout, string identifier, int slot, int index)
         : base(fsm, timeoutToWait, eventToSetOnFailureOrTimeout)
      {
         this.identifier = identifier;
         this.slot = slot;
         this.index = index;
      }

      #endregion

      #region Read-Only Properties

      public override string FieldbusFrame
      {
         get
         {
            // The frame is rebuilt on every get, so it carries whatever communication reference
            // the state machine holds at that moment.
            XmlDocument xmlDoc = new XmlDocument();
            XmlDeclaration xmlDeclaration = xmlDoc.CreateXmlDeclaration("1.0", null, null);
            // In an empty document DocumentElement is null, and InsertBefore with a null reference
            // node appends, so the declaration becomes the first node.
            xmlDoc.InsertBefore(xmlDeclaration, xmlDoc.DocumentElement);
            XmlElement fdtNode = xmlDoc.CreateElement("FDT", "x-schema:FDTProfibusDPV1CommunicationSchema.xml");
            fdtNode.SetAttribute("xmlns:fdt", "x-schema:FDTDataTypesSchema.xml");
            xmlDoc.AppendChild(fdtNode);
            XmlElement requestNode = xmlDoc.CreateElement("ReadRequest", "x-schema:FDTProfibusDPV1CommunicationSchema.xml");
            // Invariant formatting keeps digits and the minus sign fixed regardless of locale; for
            // example, slot 3 gives "3" and index -1 gives "-1".
            requestNode.SetAttribute("slot", string.Format(CultureInfo.InvariantCulture, "{0:d}", slot));
            requestNode.SetAttribute("index", string.Format(CultureInfo.InvariantCulture, "{0:d}", index));
            requestNode.SetAttribute("communicationReference", Fsm.CommunicationReference);
            fdtNode.AppendChild(requestNode);
            return xmlDoc.OuterXml;
         }
      }

      public string Identifier
      {
         get { return identifier; }
      }

      #endregion

      #region Overrides

      public override void Execute(IFsmState fsmState)
      {
         StateOnline stateOnline = fsmState as StateOnline;
         if (stateOnline != null)
         {
            stateOnline.OnReadRequest(this);
         }
         else
         {
            base.Execute(fsmState);
         }
      }

      #endregion
   }
}
