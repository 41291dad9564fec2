/*
 * Builds the choices for a scanned device that is new to the project, and picks a default from the
 * selected matching device type's quality and DTM category. The constructor creates all three
 * actions up front and registers them in a fixed order. It then picks the default: add-and-scan
 * for a close communication or gateway match, plain add for any other close match, and do-nothing
 * otherwise.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using LANLAVAN.BRAMENO.DeviceLibrary;
using LANLAVAN.BRAMENO.Fdt.Scanning.ScanResults;
using Fdt.Dtm;
using Fdt.Interfaces;

namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
    /// <summary>
    /// This class represents a not yet known device with no similar device or with actions to handle the similarity.
    /// </summary>
    [CLSCompliant(false)]
    public class ScanResultItemStateNewDeviceFound : ScanResultItemState
    {
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "OK here.")]
        public ScanResultItemStateNewDeviceFound(IFdtContainerHost host, IScanResultItem scanResultItem) : base(host, scanResultItem)
        {
            // The base constructor has already received the item before this check runs, so the
            // check guards only the action setup below.
            if (scanResultItem == null)
            {
                throw new ArgumentNullException("scanResultItem");
            }

            ScanResultItemActionAddToProject actionAddToProject = new ScanResultItemActionAddToProject(host, scanResultItem);
            ScanResultItemActionAddToProjectAndScan actionAddAndScan = new ScanResultItemActionAddToProjectAndScan(host, scanResultItem);
            ScanResultItemActionDoNothing actionDoNothing = new ScanResultItemActionDoNothing(host, scanResultItem);

            // Add-and-scan is offered only for communication and gateway DTM types, and it is listed before
            // the other actions.
            if (scanResultItem.SelectedMatchingDeviceType != null && (scanResultItem.SelectedMatchingDeviceType.DtmDeviceTypeInfo.DtmType == DtmCategory.Communication || scanResultItem.SelectedMatchingDeviceType.DtmDeviceTypeInfo.DtmType == DtmCategory.Gateway))
            {
                this.AddAction(actionAddAndScan);
            }

            this.AddAction(actionAddToProject);
            this.AddAction(actionDoNothing);

            // Quality is compared with <=, so AlmostMatching and any quality whose value is below
            // it count as a usable match. A null selected type skips straight to do-nothing.
            if (scanResultItem.SelectedMatchingDeviceType != null && scanResultItem.SelectedMatchingDeviceType.Quality <= MatchingDeviceQuality.AlmostMatching)
            {
                if (scanResultItem.SelectedMatchingDeviceType.DtmDeviceTypeInfo.DtmType == DtmCategory.Communication || scanResultItem.SelectedMatchingDeviceType.DtmDeviceTypeInfo.DtmType == DtmCategory.Gateway)
                {
                    // This is reached only for communication and gateway types, so the
                    // add-and-scan action it selects has been registered above.
                    this.SelectedAction = actionAddAndScan;
                }
                else
                {
                    this.SelectedAction = actionAddToProject;
                }
            }
            else
            {
                // With no selected type or a weaker match, do-nothing is the default, but
                // add-to-project stays available to choose.
                this.SelectedAction = actionDoNothing;
            }
        }

        public override string Text
        {
            get { return Properties.Resources.ScanResultItemStateNewDeviceFoundText; }
        }
    }
}
