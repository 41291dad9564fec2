/*
 * Existing-device state for a device whose serial numbers differ. Besides the inherited do-nothing
 * default, it offers uploading and downloading DTM data.
 */
using System.Diagnostics.CodeAnalysis;
using LANLAVAN.BRAMENO.Fdt.Properties;

namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
  [System.CLSCompliant(false)]
  public class ScanResultItemStateSerialNumbersDifferent : ScanResultItemStateExistingDevice
  {
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
       Justification = "OK here.")]
    public ScanResultItemStateSerialNumbersDifferent(IFdtContainerHost host,
                                                     IScanResultItem scanResultItem) : base(host, scanResultItem)
    {
      // The base constructor has already added and selected the do-nothing action, so these come
      // after it and don't change the default selection.
      var actionUpload = new ScanResultItemActionUploadDtmData(host,
                                                               scanResultItem);
      var actionDownload = new ScanResultItemActionDownloadDtmData(host,
                                                                   scanResultItem);
      AddAction(actionUpload);
      AddAction(actionDownload);
    }

    public override string Text => Resources.ScanResultItemStateSerialNumbersDifferentText;
  }
}
