/*
 * Base view of a runtime scan result, holding the container host and the runtime object that the
 * FDT 1.2.x and FDT 2 results build on. It turns the runtime result state into the container's
 * ResultState.
 */
using OEMFDTContainer.Runtime;

namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
  [System.CLSCompliant(false)]
  public class ScanResult : IScanResult
  {
    #region Private Fields

    private readonly IFdtContainerHost host;
    private readonly OEMFDTContainer.Runtime.ScanResult runtimeFrameScanResult;

    #endregion  // Private Fields

    #region Constructors

    public ScanResult(IFdtContainerHost host,
      OEMFDTContainer.Runtime.ScanResult runtimeFrameScanResult)
    {
      this.host = host;
      this.runtimeFrameScanResult = runtimeFrameScanResult;
    }

    #endregion  // Constructors

    #region Public Properties

    public IFdtContainerHost Host => this.host;

    /// <summary>
    /// Any runtime state other than the three named ones, such as a value added later, is reported
    /// as Failed instead of throwing.
    /// </summary>
    public ResultState ResultState =>
      this.runtimeFrameScanResult.ResultState switch
        {
          OEMFDTContainer.Runtime.ScanResult.resultStateEnum.resultStateCanceled => ResultState.Canceled,
          OEMFDTContainer.Runtime.ScanResult.resultStateEnum.resultStateSuccessful => ResultState.Successful,
          OEMFDTContainer.Runtime.ScanResult.resultStateEnum.resultStateFailed => ResultState.Failed,
          _ => ResultState.Failed,
        };

    public OEMFDTContainer.Runtime.ScanResult RuntimeFrameScanResult => this.runtimeFrameScanResult;

    #endregion  // Public Properties
  }
}
