/*
 * Scan result item state for an unexpected device. It derives straight from ScanResultItemState
 * and offers a do-nothing action, which is also selected as the default.
 */
using System.Diagnostics.CodeAnalysis;
using LANLAVAN.BRAMENO.Fdt.Properties;

namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
  [System.CLSCompliant(false)]
  public class ScanResultItemStateUnexpectedDevice : ScanResultItemState
  {
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
       Justification = "OK here.")]
    public ScanResultItemStateUnexpectedDevice(IFdtContainerHost host,
                                               IScanResultItem scanResultItem) : base(host, scanResultItem)
    {
      // Selected as the default, so an unexpected device is ignored unless the user picks another
      // action.
      var actionDoNothing = new ScanResultItemActionDoNothing(host,
                                                              scanResultItem);
      AddAction(actionDoNothing);
      SelectedAction = actionDoNothing;
    }

    public override string Text => Resources.ScanResultItemStateUnexpectedDeviceText;
  }
}
