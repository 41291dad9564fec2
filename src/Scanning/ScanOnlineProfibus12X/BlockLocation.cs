namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineProfibus12X
{
  /// <summary>
  ///   Information about the reference of a device block within the devicedescription or the DTM's structure. In
  ///   PROFIBUS DPV1 devices are identified by BlockID + BlockTag. BlockID must be unique within a device
  ///   description, BlockTag must be unique within the DTM's accessible device structure.
  /// </summary>
  public class BlockLocation
  {
    #region Construction and Destruction

    /// <summary>
    ///   Initializes a new instance of the <see cref="BlockLocation" /> class.
    /// </summary>
    public BlockLocation()
    {
    }

    #endregion Construction and Destruction

    #region Public Properties

    /// <summary>
    ///   Gets or sets the device block's index. The start index is dependent on the API being used.
    /// </summary>
    /// <value>Block index</value>
    public int Index
    {
      // A new instance has Index and Slot 0 and Valid false. Because 0 can be a real index or slot
      // under some APIs, check Valid before using either.
      get; set;
    }

    /// <summary>
    ///   Gets or sets a value indicating whether the device block address is valid.
    /// </summary>
    /// <value><c>true</c> if valid; otherwise, <c>false</c></value>
    public bool Valid
    {
      // Nothing here ties Valid to Index or Slot; callers set it.
      get; set;
    }

    /// <summary>
    ///   Gets or sets the device block's slot. The start index is dependent on the API being used.
    /// </summary>
    /// <value>Block slot</value>
    public int Slot
    {
      get; set;
    }

    #endregion Public Properties
  }
}
