/*
 * Gives a scanned device that cannot be handled a single choice: the constructor creates one
 * do-nothing action, registers it and makes it the selected action.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using LANLAVAN.BRAMENO.DeviceLibrary;
using LANLAVAN.BRAMENO.Fdt.Scanning.ScanResults;
using Fdt.Interfaces;

namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
    /// <summary>
    /// This class represents a completely unknown device and allows no other action than nothing.
    /// </summary>
    [CLSCompliant(false)]
    public class ScanResultItemStateUnknown : ScanResultItemState
    {
        /// <summary>
        /// Unlike the new-device state, this constructor does not check scanResultItem for null
        /// itself and passes it straight on to the base and the action.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "OK here.")]
        public ScanResultItemStateUnknown(IFdtContainerHost host, IScanResultItem scanResultItem) : base(host, scanResultItem)
        {
            ScanResultItemActionDoNothing actionDoNothing = new ScanResultItemActionDoNothing(host, scanResultItem);
            this.AddAction(actionDoNothing);
            this.SelectedAction = actionDoNothing;
        }

        public override string Text
        {
            get { return Properties.Resources.ScanResultItemStateUnknownText; }
        }
    }
}
