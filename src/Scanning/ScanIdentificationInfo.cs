/*
 * Turns one runtime scan identification record into the container's identification model. The
 * constructor converts every fixed ident attribute and each custom ident value through
 * Host.WrapperFactory, in one pass. The ident properties then hold those converted items, while
 * BusAddress and the XML string read and write straight through to the runtime record. Serial
 * number lookup searches the custom values for vendor-specific serial entries before it falls back
 * to the standard serial attribute. GetCustomIdentValue can also add custom entries later, and
 * those additions become visible to every name lookup from then on.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Xml.XPath;
using OEMFDTContainer.Runtime;

namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
  [System.CLSCompliant(false)]
  public class ScanIdentificationInfo : IScanIdentificationInfo, IFsmPhysicalDeviceInformation
  {
    #region Private Fields

    private readonly IFdtContainerHost host;

    private readonly OEMFDTContainer.Runtime.ScanIdentificationInfo runtimeFrameScanIdentificationInfo;

    #endregion  // Private Fields

    #region Constructors

    public ScanIdentificationInfo(IFdtContainerHost host,
      OEMFDTContainer.Runtime.ScanIdentificationInfo runtimeFrameScanIdentificationInfo)
    {
      this.host = host;
      this.runtimeFrameScanIdentificationInfo = runtimeFrameScanIdentificationInfo;

      // Each runtime attribute is cast to IdentAttribute; an attribute of any other runtime type
      // makes the constructor throw InvalidCastException.
      this.IdAddress = this.Host.WrapperFactory.CreateIdentAttribute(
        (IdentAttribute)this.runtimeFrameScanIdentificationInfo.IdAddress);
      this.IdBusProtocol = this.Host.WrapperFactory.CreateIdentAttribute(
        (IdentAttribute)this.runtimeFrameScanIdentificationInfo.IdBusProtocoll);
      this.IdBusProtocolVersion = this.Host.WrapperFactory.CreateIdentAttribute(
        (IdentAttribute)this.runtimeFrameScanIdentificationInfo.IdBusProtocolVersion);
      this.IdDeviceTag = this.Host.WrapperFactory.CreateIdentAttribute(
        (IdentAttribute)this.runtimeFrameScanIdentificationInfo.IdDeviceTag);
      this.IdHardwareRevision = this.Host.WrapperFactory.CreateIdentAttribute(
        (IdentAttribute)this.runtimeFrameScanIdentificationInfo.IdHardwareRevision);
      this.IdManufacturer = this.Host.WrapperFactory.CreateIdentAttribute(
        (IdentAttribute)this.runtimeFrameScanIdentificationInfo.IdManufacturer);
      this.IdSerialNumber = this.Host.WrapperFactory.CreateIdentAttribute(
        (IdentAttribute)this.runtimeFrameScanIdentificationInfo.IdSerialNumber);
      this.IdSoftwareRevision = this.Host.WrapperFactory.CreateIdentAttribute(
        (IdentAttribute)this.runtimeFrameScanIdentificationInfo.IdSoftwareRevision);
      this.IdSupportLevel = this.Host.WrapperFactory.CreateIdentAttribute(
        (IdentAttribute)this.runtimeFrameScanIdentificationInfo.IdSupportLevel);
      this.IdType = this.Host.WrapperFactory.CreateIdentAttribute(
        (IdentAttribute)this.runtimeFrameScanIdentificationInfo.IdType);

      // Always created, even when the runtime record has no custom values, so lookups and
      // additions never meet a null collection.
      this.IdValues = new Collection<IIdentAttributeItem>();

      if (this.runtimeFrameScanIdentificationInfo.IdValues.HasCustomAttributes)
      {
        foreach (CustomIdentValue customIdentValue in
          this.runtimeFrameScanIdentificationInfo.IdValues.CustomIdentValues)
        {
          this.IdValues.Add(this.Host.WrapperFactory.CreateIdentAttribute(customIdentValue));
        }
      }

      this.ProtocolId = this.Host.WrapperFactory.CreateIdentAttribute(
        (IdentAttribute)this.runtimeFrameScanIdentificationInfo.ProtocolID);
      // Stores the protocol id in invariant upper case, e.g. "abc" becomes "ABC", whatever the
      // runtime record held.
      this.ProtocolId.Value = this.ProtocolId.Value.ToUpperInvariant();
    }

    #endregion  // Constructors

    #region IScanIdentificationInfo Members

    /// <summary>
    /// Reads and writes go straight to the runtime record, so a change here is seen by anything
    /// else holding that record.
    /// </summary>
    public string BusAddress
    {
      get
      {
        return this.runtimeFrameScanIdentificationInfo.BusAddress;
      }
      set
      {
        this.runtimeFrameScanIdentificationInfo.BusAddress = value;
      }
    }

    public string DeviceTag => this.IdDeviceTag.Value;

    public string DeviceTypeId => this.IdType.Value;

    public string ManufacturerId => this.IdManufacturer.Value;

    public IFdtContainerHost Host => this.host;

    public IIdentAttributeItem IdAddress { get; set; }

    public IIdentAttributeItem IdBusProtocol { get; set; }

    public IIdentAttributeItem IdBusProtocolVersion { get; set; }

    public IIdentAttributeItem IdDeviceTag { get; set; }

    public IIdentAttributeItem IdHardwareRevision { get; set; }

    public IIdentAttributeItem IdManufacturer { get; set; }

    public IIdentAttributeItem IdSerialNumber { get; set; }

    public IIdentAttributeItem IdSoftwareRevision { get; set; }

    public IIdentAttributeItem IdSupportLevel { get; set; }

    public IIdentAttributeItem IdType { get; set; }

    /// <summary>
    /// The reference can't be replaced from outside, but the collection itself is open to Add,
    /// which GetCustomIdentValue uses.
    /// </summary>
    public Collection<IIdentAttributeItem> IdValues { get; private set; }

    public IIdentAttributeItem ProtocolId { get; set; }

    public OEMFDTContainer.Runtime.ScanIdentificationInfo RuntimeFrameScanIdentificationInfo => this.runtimeFrameScanIdentificationInfo;

    /// <summary>
    /// Gives an empty string instead of null when no serial attribute can be found.
    /// </summary>
    public string SerialNumber
    {
      get
      {
        var serialNumber = this.SerialNumberIdentification;

        if (serialNumber == null) return string.Empty;

        return serialNumber.Value;
      }
    }

    /// <summary>
    /// Goes through the custom names in a fixed order and takes the first one that has a non-empty
    /// value; e.g. an empty IdExtendedHartSerialNumber and an IdEnpSerialNumber of "123" give the
    /// IdEnpSerialNumber item. If none of the three qualifies, IdSerialNumber is returned whether
    /// or not its value is empty.
    /// </summary>
    public IIdentAttributeItem SerialNumberIdentification
    {
      get
      {
        // Uses the non-creating overload, so reading the serial number never adds entries to
        // IdValues.
        var serialNumber = this.GetCustomIdentValue("IdExtendedHartSerialNumber");  // Priority 1: IdExtendedHartSerialNumber
        if (serialNumber != null && !string.IsNullOrEmpty(serialNumber.Value))
        {
          return serialNumber;
        }

        serialNumber = this.GetCustomIdentValue("IdEnpSerialNumber");  // Priority 2: IdEnpSerialNumber
        if (serialNumber != null && !string.IsNullOrEmpty(serialNumber.Value))
        {
          return serialNumber;
        }

        serialNumber = this.GetCustomIdentValue("IdImSerialNumber");  // Priority 3: IdImSerialNumber
        if (serialNumber != null && !string.IsNullOrEmpty(serialNumber.Value))
        {
          return serialNumber;
        }

        serialNumber = this.IdSerialNumber;  // Priority 4: IdSerialNumber
        return serialNumber;
      }
    }

    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
      Justification = "OK here.")]
    public IXPathNavigable XmlScanIdentInfo =>
      new XPathDocument(new StringReader(this.runtimeFrameScanIdentificationInfo.XmlScanIdentInfo)).CreateNavigator();

    /// <summary>
    /// Writes replace the runtime record's XML and are picked up by the next read of
    /// XmlScanIdentInfo.
    /// </summary>
    public string XmlScanIdentInfoAsString
    {
      get
      {
        return this.runtimeFrameScanIdentificationInfo.XmlScanIdentInfo;
      }
      set
      {
        this.runtimeFrameScanIdentificationInfo.XmlScanIdentInfo = value;
      }
    }

    public IIdentAttributeItem GetCustomIdentValue(string name)
    {
      return this.GetCustomIdentValue(name, false);
    }

    /// <summary>
    /// Names are matched case-sensitively and the first match wins if names repeat. With
    /// createIfMissing set, a missing name gets a new entry with empty strings, and later lookups
    /// return that same entry.
    /// </summary>
    public IIdentAttributeItem GetCustomIdentValue(string name, bool createIfMissing)
    {
      var items = this.IdValues.Where(item => item.Name == name);


      var customIdentValue = items.FirstOrDefault();
      if (customIdentValue == null && createIfMissing)
      {
        var ci = new CustomIdentValue(string.Empty, string.Empty, name);
        customIdentValue = this.Host.WrapperFactory.CreateIdentAttribute(ci);
        this.IdValues.Add(customIdentValue);
      }
      return customIdentValue;
    }

    #endregion  // IScanIdentificationInfo Members
  }
}
