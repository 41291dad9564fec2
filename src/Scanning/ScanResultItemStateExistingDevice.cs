/*
 * Scan result item state for a device that already exists; it gives the item a do-nothing action
 * and selects it as the default.
 */
using System.Diagnostics.CodeAnalysis;
using LANLAVAN.BRAMENO.Fdt.Properties;

namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
  [System.CLSCompliant(false)]
  public class ScanResultItemStateExistingDevice : ScanResultItemState
  {
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
       Justification = "OK here.")]
    public ScanResultItemStateExistingDevice(IFdtContainerHost host,
                                             IScanResultItem scanResultItem) : base(host, scanResultItem)
    {
      // Chosen by default, so if the user changes nothing the existing device is left as it is.
      var actionDoNothing = new ScanResultItemActionDoNothing(host,
                                                              scanResultItem);
      AddAction(actionDoNothing);
      SelectedAction = actionDoNothing;
    }

    public override string Text => Resources.ScanResultItemStateExistingDeviceText;
  }
}
