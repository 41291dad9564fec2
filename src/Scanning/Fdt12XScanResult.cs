/*
 * Presents an FDT 1.2.x scan result through the container's own interfaces, on top of the shared
 * state mapping in ScanResult. The constructor hands the runtime result to the base first, because
 * the base is what sets Host, and Host's WrapperFactory then converts each runtime identification
 * record. Those converted records are built once and kept in a private list. The XML and protocol
 * properties read the runtime object on each access.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml.XPath;
using OEMFDTContainer.Runtime;

namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
  [System.CLSCompliant(false)]
  public class Fdt12XScanResult : ScanResult, IFdt12XScanResult
  {
    #region Private Fields

    /// <summary>
    /// The runtime result kept with its concrete 1.2.x type, so members that exist only on that
    /// type can be read without casting the base's copy.
    /// </summary>
    private readonly Fdt12xScanResult runtimeFrameFdt12XScanResult;
    /// <summary>
    /// Filled only in the constructor, in the runtime collection's order; it stays empty when the
    /// runtime collection is null.
    /// </summary>
    private readonly Collection<IScanIdentificationInfo> scanIdentificationInfos;

    #endregion  // Private Fields

    #region Constructors

    public Fdt12XScanResult(IFdtContainerHost host,
      Fdt12xScanResult runtimeFrameFdt12XScanResult) :
      base(host, runtimeFrameFdt12XScanResult)
    {
      this.runtimeFrameFdt12XScanResult = runtimeFrameFdt12XScanResult;

      this.scanIdentificationInfos = new Collection<IScanIdentificationInfo>();

      if (this.runtimeFrameFdt12XScanResult.ScanIdentificationInfos != null)
      {
        foreach (OEMFDTContainer.Runtime.ScanIdentificationInfo scanIdentificationInfo in
          this.runtimeFrameFdt12XScanResult.ScanIdentificationInfos)
        {
          // Relies on Host, which is set by the base constructor before this body runs.
          IScanIdentificationInfo fdtApplicationScanIdentificationInfo =
            this.Host.WrapperFactory.CreateScanIdentificationInfo(scanIdentificationInfo);

          this.scanIdentificationInfos.Add(fdtApplicationScanIdentificationInfo);
        }
      }
    }

    #endregion  // Constructors

    #region Public Properties

    /// <summary>
    /// Each read parses the XML string again into a new XPathDocument, so callers should cache the
    /// navigator instead of reading the property in a loop.
    /// </summary>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
       Justification = "OK here.")]
    public IXPathNavigable FdtXmlScanResult =>
      new XPathDocument(new StringReader(this.runtimeFrameFdt12XScanResult.XmlScanResult)).CreateNavigator();

    public string FdtXmlScanResultAsString => this.runtimeFrameFdt12XScanResult.XmlScanResult;

    public bool IsProtocolIndependent => this.runtimeFrameFdt12XScanResult.IsProtocolIndependent;

    public string ProtocolInfo => this.runtimeFrameFdt12XScanResult.ProtocolInfo;

    public Fdt12xScanResult RuntimeFrameFdt12XScanResult => this.runtimeFrameFdt12XScanResult;

    /// <summary>
    /// A new read-only view over the same private list on each call; callers can't add or remove
    /// records through it.
    /// </summary>
    public ReadOnlyCollection<IScanIdentificationInfo> ScanIdentificationInfos =>
      new ReadOnlyCollection<IScanIdentificationInfo>(this.scanIdentificationInfos);

    #endregion  // Public Properties
  }
}
