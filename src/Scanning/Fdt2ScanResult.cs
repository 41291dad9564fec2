/*
 * Presents an FDT 2 scan result through the container's interfaces. It keeps the runtime result,
 * whose state mapping is handled by ScanResult, and exposes its device scan infos as a read-only
 * view without converting them.
 */
using System.Collections.ObjectModel;
using Fdt.Dtm;
using OEMFDTContainer.Runtime;

namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
  [System.CLSCompliant(false)]
  public class Fdt2ScanResult : ScanResult, IFdt2ScanResult
  {
    #region Private Fields

    /// <summary>
    /// Kept with its FDT 2 type so ScanInfos can be read without casting the base's copy.
    /// </summary>
    private readonly OEMFDTContainer.Runtime.Fdt2ScanResult runtimeFrameFdt2ScanResult;

    #endregion  // Private Fields

    #region Constructors

    public Fdt2ScanResult(IFdtContainerHost host,
      OEMFDTContainer.Runtime.Fdt2ScanResult runtimeFrameFdt2ScanResult) :
      base(host, runtimeFrameFdt2ScanResult)
    {
      this.runtimeFrameFdt2ScanResult = runtimeFrameFdt2ScanResult;
    }

    #endregion  // Constructors

    #region Public Properties

    public OEMFDTContainer.Runtime.Fdt2ScanResult RuntimeFrameFdt2ScanResult => this.runtimeFrameFdt2ScanResult;

    /// <summary>
    /// Wraps the runtime list directly, so the view shows the runtime object's current contents,
    /// not a snapshot.
    /// </summary>
    public ReadOnlyCollection<DeviceScanInfo> ScanInfos =>
      new ReadOnlyCollection<DeviceScanInfo>(this.runtimeFrameFdt2ScanResult.ScanInfos);

    #endregion  // Public Properties
  }
}
