/*
 * Decides how closely a DTM device type fits the hardware found on the IS1 bus, and fills in the
 * scan identification for that bus. DetermineQualityLevel runs its checks in a fixed order and
 * returns at the first one that fails, so each device gets exactly one level from 8 down to 1. It
 * can also write a readable trace of that path into a caller-supplied StringBuilder.
 * UpdateScanIdentificationInfo lets the Profibus base class fill the scan info first, then stamps
 * the IS1 bus protocol name over it.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.XPath;
using LANLAVAN.BRAMENO.Fdt.DefaultWrapper;
using LANLAVAN.BRAMENO.Helpers;
using OEMFDTContainer.Runtime;
using IdentAttributeItemWrapper = LANLAVAN.BRAMENO.Fdt.DefaultWrapper.IdentAttributeItem;

namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    /// <summary>
    /// Protocol handler for the IS1 bus.
    /// </summary>
    [CLSCompliant(false)]
    public class ProtocolHandlerIs1Bus : ProtocolHandlerProfibus
    {
        /// <summary>
        /// Gets the protocol id.
        /// </summary>
        /// <value>The protocol id.</value>
        public override string ProtocolId
        {
            get 
            { 
                // This must be a parseable GUID string, because DetermineQualityLevel passes it to
                // new Guid(...) when it filters the device type's identifications.
                return ProtocolIdDefinitions.Is1Bus;
            }
        }

        /// <summary>
        /// Determines the quality level.
        /// </summary>
        /// <param name="dtmDeviceType">Type of the DTM device.</param>
        /// <param name="physicalIdentificationItems">The physical identification items.</param>
        /// <param name="details">The details.</param>
        /// <returns></returns>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", 
            Justification = "Reviewed. Suppression is OK here.")]
        public override int DetermineQualityLevel(
            IDtmDeviceTypeInfo dtmDeviceType, ReadOnlyCollection<IDeviceIdentificationItem> physicalIdentificationItems,
                StringBuilder details)
        {
            // Only a null device type is an error; null hardware items are an expected case and
            // yield quality 8 below.
            if (dtmDeviceType == null)
            {
                throw new ArgumentNullException("dtmDeviceType");
            }

            // 8. If 'physicalIdentificationItems' is null.
            if (physicalIdentificationItems == null)
            {
                if (details != null)
                {
                    details.Append("Hardware information not available => Quality 8.");
                }

                return 8;
            }

            // The details builder is optional. Each passed check appends "... -> " and the
            // deciding one appends "=> Quality n.", so the text reads as a chain, e.g. "Hardware
            // information available -> Device type disabled => Quality 7."
            if (details != null)
            {
                details.Append("Hardware information available -> ");
            }

            // 7. The 'dtmDeviceType.Enabled' property is false or
            // the bus protocol id does not match.
            if (!dtmDeviceType.Enabled)
            {
                if (details != null)
                {
                    details.Append("Device type disabled => Quality 7.");
                }

                return 7;
            }

            if (details != null)
            {
                details.Append("Device type enabled -> ");
            }

            // A bus protocol mismatch gives the same level 7 as a disabled device type, so callers
            // cannot tell the two cases apart from the number alone.
            if (!ProtocolHandlerCommon.IsCustomIdentificationMatching(NameIdBusProtocolId, dtmDeviceType, physicalIdentificationItems))
            {
                if (details != null)
                {
                    details.Append("Bus category mismatch => Quality 7.");
                }

                return 7;
            }

            if (details != null)
            {
                details.Append("Bus category matches -> ");
            }

            // 5. dtmDeviceType.IsPlaceholderFieldDevice is set to true.
            if (dtmDeviceType.IsPlaceholderFieldDevice)
            {
                if (details != null)
                {
                    details.Append("DTM is placeholder => Quality 5.");
                }

                return 5;
            }

            if (details != null)
            {
                details.Append("DTM is not placeholder -> ");
            }

            // 6. 'IdTypeId' does not match or the DTM device type
            // defines a profile revision value.
            var dtmDeviceIdentificationsByProtocol = dtmDeviceType.GetDtmDeviceIdentificationsByProtocol(new Guid(this.ProtocolId));
            // FirstOrDefault yields null when the device type has no profile revision entry for
            // this protocol, and the condition below treats that as no mismatch.
            var differentidentificationItem = dtmDeviceIdentificationsByProtocol
                .Where(dtmDeviceIdentification => string.CompareOrdinal(dtmDeviceIdentification.Id, NameIdProfileRevision) == 0)
                .FirstOrDefault();
            // && binds tighter than ||. Level 6 results from either an IdTypeId mismatch or a
            // profile revision entry with a non-empty value. An entry whose value is empty counts
            // the same as no entry.
            if (!ProtocolHandlerCommon.IsIdTypeIdMatching(dtmDeviceType, physicalIdentificationItems) ||
                differentidentificationItem != null && !string.IsNullOrEmpty(differentidentificationItem.Value))
            {
                if (details != null)
                {
                    details.Append("IdTypeId does not match => Quality 6.");
                }

                return 6;
            }

            if (details != null)
            {
                details.Append("IdTypeId does match -> ");
            }

            // 2. 'IdDeviceRevisionLevel' does not match.
            if (!ProtocolHandlerCommon.IsCustomIdentificationMatching(NameIdDeviceRevisionLevel, dtmDeviceType, physicalIdentificationItems))
            {
                if (details != null)
                {
                    details.Append("IdDeviceRevisionLevel does not match => Quality 2.");
                }

                return 2;
            }

            if (details != null)
            {
                details.Append("IdDeviceRevisionLevel does match => Quality 1.");
            }

            // 1. All other cases.
            return 1;
        }

        /// <summary>
        /// Updates the scan identification info.
        /// </summary>
        /// <param name="networkTopologyNodeCommChannel">The network topology node communication channel.</param>
        /// <param name="scanIdentificationInfo">The scan identification info.</param>
        /// <param name="reportError">The report error.</param>
        public override void UpdateScanIdentificationInfo(
            IFdtNetworkTopologyNodeCommChannel networkTopologyNodeCommChannel, 
            IScanIdentificationInfo scanIdentificationInfo, 
            IReportError reportError)
        {
            if (scanIdentificationInfo == null)
            {
                throw new ArgumentNullException("scanIdentificationInfo");
            }

            // The base call runs first so that the IS1 values written next replace whatever the
            // Profibus handler put into IdBusProtocol.
            base.UpdateScanIdentificationInfo(networkTopologyNodeCommChannel, scanIdentificationInfo, reportError);
            scanIdentificationInfo.IdBusProtocol.Value = "IS1Bus";

            // Passing true asks for the entry to be created when the scan info lacks it, so the
            // assignments below have an item to write to.
            var idBusProtocolCustomIdValue = scanIdentificationInfo.GetCustomIdentValue(NameIdBusProtocolName, true);
            // The display name is a resource key resolved against this assembly, so the text can
            // be translated. The raw value stays the fixed "IS1Bus".
            idBusProtocolCustomIdValue.ProtocolSpecificName = new TranslatableString("Is1BusProtocolName", "LANLAVAN.BRAMENO.Fdt.Properties.Resources", Assembly.GetExecutingAssembly().FullName);
            idBusProtocolCustomIdValue.Value = "IS1Bus";
        }
    }
}
