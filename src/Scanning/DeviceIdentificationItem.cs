namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
  using System.Text;
  using global::Fdt.Dtm;
  using Protocols;
  using DefaultWrapper;

  /// <summary>
  ///   Wrapper for a device identification item
  /// </summary>
  [System.CLSCompliant( false )]
  public class DeviceIdentificationItem : IDeviceIdentificationItem
  {
    #region Fields

    /// <summary>
    /// Returned by Value only when the ident attribute item is null; the DeviceScanValue
    /// constructors always create one, so for them Value never reads this.
    /// </summary>
    private readonly string defaultValue;

    /// <summary>
    /// Applied to the plain value and handed to list and range value generation; constructors
    /// without it use a pass-through converter.
    /// </summary>
    private readonly IValueConverterString displayStringValueConverter;

    private readonly string id;

    private readonly IIdentAttributeItem identAttributeItem;

    private readonly ITranslatableString name;

    #endregion

    #region Construction and Destruction

    /// <summary>
    ///   Initializes a new instance of the <see cref="DeviceIdentificationItem" /> class.
    /// </summary>
    /// <param name="id">The identifier.</param>
    /// <param name="name">The name.</param>
    /// <param name="identAttributeItem">The runtimeFrameItemIdent attribute.</param>
    public DeviceIdentificationItem( string id, ITranslatableString name, IIdentAttributeItem identAttributeItem ) : 
      this( id, name, identAttributeItem, string.Empty, new ValueConverterPassThrough() )
    {
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="DeviceIdentificationItem" /> class.
    /// </summary>
    /// <param name="id">The identifier.</param>
    /// <param name="name">The name.</param>
    /// <param name="identAttributeItem">The runtimeFrameItemIdent attribute.</param>
    /// <param name="defaultValue">The default value.</param>
    public DeviceIdentificationItem( string id, ITranslatableString name, IIdentAttributeItem identAttributeItem, 
      string defaultValue ) : 
        this( id, name, identAttributeItem, defaultValue, new ValueConverterPassThrough() )
    {
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="DeviceIdentificationItem" /> class.
    /// </summary>
    /// <param name="id">The identifier.</param>
    /// <param name="name">The name.</param>
    /// <param name="identAttributeItem">The runtimeFrameItemIdent attribute.</param>
    /// <param name="defaultValue">The default value.</param>
    /// <param name="displayStringValueConverter">The display string value converter.</param>
    public DeviceIdentificationItem( 
      string id, ITranslatableString name, IIdentAttributeItem identAttributeItem, string defaultValue, 
        IValueConverterString displayStringValueConverter )
    {
      // No argument is checked: a null identAttributeItem makes Value fall back to defaultValue
      // and makes both Match overloads return false.
      this.id = id;
      this.name = name;
      this.identAttributeItem = identAttributeItem;
      this.defaultValue = defaultValue;
      this.displayStringValueConverter = displayStringValueConverter;
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="DeviceIdentificationItem" /> class.
    /// </summary>
    /// <param name="id">The identifier.</param>
    /// <param name="name">The name.</param>
    /// <param name="deviceScanValue">
    ///   The FDT <see cref="T:Fdt.Dtm.IdentAttributeValue2" /> in ScanOffline contained in the
    ///   valuelist.
    /// </param>
    public DeviceIdentificationItem( string id, ITranslatableString name, DeviceScanValue deviceScanValue ) :
      this( id, name, deviceScanValue, string.Empty, new ValueConverterPassThrough() )
    {
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="DeviceIdentificationItem" /> class.
    /// </summary>
    /// <param name="id">The identifier.</param>
    /// <param name="name">The name.</param>
    /// <param name="deviceScanValue">
    ///   The FDT <see cref="T:Fdt.Dtm.IdentAttributeValue2" /> in ScanOffline contained in the
    ///   valuelist.
    /// </param>
    /// <param name="defaultValue">The default value.</param>
    public DeviceIdentificationItem( 
      string id, ITranslatableString name, DeviceScanValue deviceScanValue, string defaultValue ) :
        this( id, name, deviceScanValue, defaultValue, new ValueConverterPassThrough() )
    {
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="DeviceIdentificationItem" /> class.
    /// </summary>
    /// <param name="id">The identifier.</param>
    /// <param name="name">The name.</param>
    /// <param name="deviceScanValue">
    ///   The FDT <see cref="T:Fdt.Dtm.IdentAttributeValue2" /> in ScanOffline contained in the
    ///   valuelist.
    /// </param>
    /// <param name="defaultValue">The default value.</param>
    /// <param name="displayStringValueConverter">The display string value converter.</param>
    public DeviceIdentificationItem( 
      string id, ITranslatableString name, DeviceScanValue deviceScanValue, string defaultValue, 
        IValueConverterString displayStringValueConverter )
    {
      this.id = id;
      this.name = name;
      // Wraps the scan value under the same id, so IdentAttributeItem is never null for instances
      // built this way.
      this.identAttributeItem = new IdentAttributeItem2( id, deviceScanValue );
      this.defaultValue = defaultValue;
      this.displayStringValueConverter = displayStringValueConverter;
    }

    #endregion

    #region Public Properties

    /// <summary>
    ///   Gets the display value.
    /// </summary>
    /// <value>The display value.</value>
    public string DisplayValue
    {
      get
      {
        // Checks run in a fixed order: value list, value range, regular expression patterns, then
        // the converted plain value. The first that applies wins, so a list or range item never
        // shows its patterns.
        if( !( IdentAttributeItem is null ) )
        {
          // Special handling for devices like Gateways - here we have a value list with value ranges
          if( IdentAttributeItem.RuntimeFrameIdentAttribute is CustomIdentValueList ivl )
          {
            return ivl.GenerateValue( displayStringValueConverter );
          }

          if( IdentAttributeItem.RuntimeFrameIdentAttribute is CustomIdentValueRange ivr )
          {
            return ivr.GenerateValue( displayStringValueConverter );
          }

          if( IdentAttributeItem.HasRegExpAttributes )
          {
            // Patterns are joined with the resource delimiter only between entries, so three
            // patterns give two delimiters and a single pattern is shown as is.
            var regExAttributeList = new StringBuilder();
            var first = true;
            foreach( string s in IdentAttributeItem.RegularExpressions )
            {
              if( !first )
                regExAttributeList.Append( Properties.Resources.DeviceIdentificationDelimiter );
              regExAttributeList.Append( s );
              first = false;
            }

            return regExAttributeList.ToString();
          }
        }

        // Reached when there is no ident attribute item, or when it is neither list, range nor
        // pattern based.
        return displayStringValueConverter.ConvertValue( Value );
      }
    }

    /// <summary>
    ///   Gets the identifier.
    /// </summary>
    /// <value>The identifier.</value>
    public string Id
    {
      get
      {
        return id;
      }
    }

    /// <summary>
    ///   Gets the runtimeFrameItemIdent attribute.
    /// </summary>
    /// <value>The runtimeFrameItemIdent attribute.</value>
    public IIdentAttributeItem IdentAttributeItem
    {
      get
      {
        return identAttributeItem;
      }
    }

    /// <summary>
    ///   Gets the name.
    /// </summary>
    /// <value>The name.</value>
    public string Name
    {
      get
      {
        return this.name.ToString();
      }
    }

    /// <summary>
    ///   Gets the value.
    /// </summary>
    /// <value>The value.</value>
    public string Value
    {
      get
      {
        // The default is empty for constructors that take none.
        if( IdentAttributeItem is null )
          return defaultValue;

        return IdentAttributeItem.Value;
      }
    }

    #endregion

    #region Public Methods

    /// <summary>
    ///   Determines whether the value of this attribute is bigger or equal to the value of the attribute
    ///   specified. The attribute's value is cast to an integer.
    /// </summary>
    /// <param name="identificationValue">The identification value to compare against.</param>
    /// <returns><c>true</c> if this instance is bigger or equal; otherwise, <c>false</c>.</returns>
    public bool IsValueBiggerOrEqualAsInteger( IDeviceIdentificationItem identificationValue ) 
    {
      // Null, non-numeric or unparsable values on either side give false, so false does not mean
      // this value is smaller.
      if( identificationValue is null )
        return false;

      if(( Value is null ) || ( identificationValue.Value is null ))
        return false;

      // Integer style with invariant culture allows surrounding white space and a leading sign, so
      // " 12" against "-3" gives true. Hex text or numbers beyond the long range fail to parse.
      if( !long.TryParse( 
            Value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, 
              out long thisAttribute ) )
        return false;

      if( !long.TryParse( 
            identificationValue.Value, System.Globalization.NumberStyles.Integer, 
              System.Globalization.CultureInfo.InvariantCulture, out long otherAttribute ) )
        return false;

      return thisAttribute >= otherAttribute;
    }

    /// <summary>
    ///   Determines whether the value of this attribute is bigger or equal to the value of the attribute
    ///   specified. The attribute's value is cast to a version.
    /// </summary>
    /// <param name="identificationValue">The identification value to compare against.</param>
    /// <returns><c>true</c> if this instance is bigger or equal; otherwise, <c>false</c>.</returns>
    [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", 
      MessageId    =
        "System.Int32.TryParse(System.String,System.Globalization.NumberStyles,System.IFormatProvider,System.Int32@)"
      , Justification =
        "OK here."                                                                                                            )]
    public bool IsValueBiggerOrEqualAsVersion( IDeviceIdentificationItem identificationValue )
    {
      if( identificationValue is null )
        return false;

      if(( Value is null ) || ( identificationValue.Value is null ))
        return false;

      // The pattern is not anchored, so it takes the first version-like run inside longer text,
      // for example 1.20.3 from "V1.20.3 build".
      var regex = new System.Text.RegularExpressions.Regex(
        @"(?<major>\d+).(?<minor>\d+)\.(?<build>\d+)(\.(?<revision>\d+))?" );

      System.Text.RegularExpressions.Match match = regex.Match( Value );
      System.Text.RegularExpressions.Match otherMatch = regex.Match( identificationValue.Value );

      if( match.Success && otherMatch.Success )
      {
        int.TryParse( 
          match.Groups[ "major" ].Value, System.Globalization.NumberStyles.Integer, 
            System.Globalization.CultureInfo.InvariantCulture, out int thisMajor );
        int.TryParse( 
          match.Groups[ "minor" ].Value, System.Globalization.NumberStyles.Integer, 
            System.Globalization.CultureInfo.InvariantCulture, out int thisMinor );
        int.TryParse( 
          match.Groups[ "build" ].Value, System.Globalization.NumberStyles.Integer, 
            System.Globalization.CultureInfo.InvariantCulture, out int thisBuild );
        int.TryParse( 
          match.Groups[ "revision" ].Value, System.Globalization.NumberStyles.Integer, 
            System.Globalization.CultureInfo.InvariantCulture, out int thisRevision );

        int.TryParse( 
          otherMatch.Groups[ "major" ].Value, System.Globalization.NumberStyles.Integer, 
            System.Globalization.CultureInfo.InvariantCulture, out int otherMajor );
        int.TryParse( 
          otherMatch.Groups[ "minor" ].Value, System.Globalization.NumberStyles.Integer, 
            System.Globalization.CultureInfo.InvariantCulture, out int otherMinor );
        int.TryParse( 
          otherMatch.Groups[ "build" ].Value, System.Globalization.NumberStyles.Integer, 
            System.Globalization.CultureInfo.InvariantCulture, out int otherBuild );
        int.TryParse( 
          otherMatch.Groups[ "revision" ].Value, System.Globalization.NumberStyles.Integer, 
            System.Globalization.CultureInfo.InvariantCulture, out int otherRevision );

        var thisVersion = new System.Version( thisMajor, thisMinor, thisBuild, thisRevision );
        var otherVersion = new System.Version( otherMajor, otherMinor, otherBuild, otherRevision );

        return thisVersion >= otherVersion;
      }

      // Without a recognisable version on both sides the result is false, which again does not
      // mean smaller.
      return false;
    }

    /// <summary>
    ///   Matches the item to check.
    /// </summary>
    /// <param name="itemToCheck">The item to check.</param>
    /// <returns><c>true</c> if the current item matches the specified item; otherwise, <c>false</c>.</returns>
    public bool Match( IDeviceIdentificationItem itemToCheck )
    {
      // Both sides need an ident attribute item; two items that lack one never match each other.
      if( ( IdentAttributeItem is null ) || ( itemToCheck is null ) || ( itemToCheck.IdentAttributeItem is null ) )
        return false;

      return IdentAttributeItem.Match( itemToCheck.IdentAttributeItem );
    }

    /// <summary>
    ///   Matches the specified item to check.
    /// </summary>
    /// <param name="itemToCheck">The runtimeFrameItemIdent attribute.</param>
    /// <returns><c>true</c> if the current item matches the specified runtimeFrameItemIdent; otherwise, <c>false</c>.</returns>
    public bool Match( IIdentAttributeItem itemToCheck )
    {
      // A null attribute on either side gives false rather than throwing.
      if( ( IdentAttributeItem is null ) || ( itemToCheck is null ) )
        return false;

      return IdentAttributeItem.Match( itemToCheck );
    }

    #endregion
  }
}
