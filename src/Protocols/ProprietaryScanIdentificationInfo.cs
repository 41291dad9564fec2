using OEMFDTContainer;
using OEMFDTContainer.Runtime;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    /// <summary>
    /// Implements the <see cref="IScanIdentificationInfo"/> interface.
    /// </summary>
    [CLSCompliant(false)]
    public class ProprietaryScanIdentificationInfo : IScanIdentificationInfo
    {
        private string xmlScanIdentInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProprietaryScanIdentificationInfo"/> class.
        /// </summary>
        /// <param name="host">FDT container host.</param>
        /// <param name="busProtocolSpecificName">Name of the bus protocol specific identification item.</param>
        /// <param name="busProtocolId">Bus protocol id.</param>
        /// <param name="xmlScanIdentInfo">XML ScanIdentInfo as string.</param>
        public ProprietaryScanIdentificationInfo(IFdtContainerHost host, string busProtocolSpecificName, string busProtocolId, string xmlScanIdentInfo)
        {
            // Every ident item starts with an empty value except IdBusProtocol and ProtocolId,
            // which both carry busProtocolId.
            this.Host = host;
            this.BusAddress = string.Empty;
            this.IdAddress = new DefaultWrapper.IdentAttributeItem(host, new CustomIdentValue("IdAddress", string.Empty, "IdAddress"));
            // Unlike the other items, the first argument here is the caller's
            // busProtocolSpecificName rather than a fixed label.
            this.IdBusProtocol = new DefaultWrapper.IdentAttributeItem(host, new CustomIdentValue(busProtocolSpecificName, busProtocolId, "IdBusProtocol"));
            this.IdBusProtocolVersion = new DefaultWrapper.IdentAttributeItem(host, new CustomIdentValue("IdBusProtocolVersion", string.Empty, "IdBusProtocolVersion"));
            this.IdDeviceTag = new DefaultWrapper.IdentAttributeItem(host, new CustomIdentValue("IdDeviceTag", string.Empty, "IdDeviceTag"));
            this.IdHardwareRevision = new DefaultWrapper.IdentAttributeItem(host, new CustomIdentValue("IdHardwareRevision", string.Empty, "IdHardwareRevision"));
            this.IdManufacturer = new DefaultWrapper.IdentAttributeItem(host, new CustomIdentValue("IdManufacturer", string.Empty, "IdManufacturer"));
            this.IdSerialNumber = new DefaultWrapper.IdentAttributeItem(host, new CustomIdentValue("IdSerialNumber", string.Empty, "IdSerialNumber"));
            this.IdSoftwareRevision = new DefaultWrapper.IdentAttributeItem(host, new CustomIdentValue("IdSoftwareRevision", string.Empty, "IdSoftwareRevision"));
            this.IdSupportLevel = new DefaultWrapper.IdentAttributeItem(host, new CustomIdentValue("IdSupportLevel", string.Empty, "IdSupportLevel"));
            // Stored under the name IdTypeID, while the property is called IdType.
            this.IdType = new DefaultWrapper.IdentAttributeItem(host, new CustomIdentValue("IdTypeID", string.Empty, "IdTypeID"));
            // Starts empty. Custom items are added only by GetCustomIdentValue with
            // createIfMissing set to true.
            this.IdValues = new Collection<IIdentAttributeItem>();
            this.ProtocolId = new DefaultWrapper.IdentAttributeItem(host, new CustomIdentValue("IdProtocolId", busProtocolId, "IdProtocolId"));
            this.RuntimeFrameScanIdentificationInfo = null;
            this.XmlScanIdentInfoAsString = xmlScanIdentInfo;
        }

        /// <summary>
        /// Gets or sets the bus address.
        /// </summary>
        /// <value>
        /// The bus address.
        /// </value>
        public string BusAddress { get; set; }

        /// <summary>
        /// Gets or sets the FDT container host.
        /// </summary>
        public IFdtContainerHost Host { get; set; }

        /// <summary>
        /// Gets or sets the id address.
        /// </summary>
        public IIdentAttributeItem IdAddress { get; set; }

        /// <summary>
        /// Gets or sets the id bus protocol.
        /// </summary>
        public IIdentAttributeItem IdBusProtocol { get; set; }

        /// <summary>
        /// Gets or sets the id bus protocol version.
        /// </summary>
        public IIdentAttributeItem IdBusProtocolVersion { get; set; }

        /// <summary>
        /// Gets or sets the id device tag.
        /// </summary>
        public IIdentAttributeItem IdDeviceTag { get; set; }

        /// <summary>
        /// Gets or sets the id hardware revision.
        /// </summary>
        public IIdentAttributeItem IdHardwareRevision { get; set; }

        /// <summary>
        /// Gets or sets the id manufacturer.
        /// </summary>
        public IIdentAttributeItem IdManufacturer { get; set; }

        /// <summary>
        /// Gets or sets the id serial number.
        /// </summary>
        public IIdentAttributeItem IdSerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the id software revision.
        /// </summary>
        public IIdentAttributeItem IdSoftwareRevision { get; set; }

        /// <summary>
        /// Gets or sets the id support level.
        /// </summary>
        public IIdentAttributeItem IdSupportLevel { get; set; }

        /// <summary>
        /// Gets or sets the id type.
        /// </summary>
        public IIdentAttributeItem IdType { get; set; }

        /// <summary>
        /// Gets or sets the id values.
        /// </summary>
        public Collection<IIdentAttributeItem> IdValues { get; private set; }

        /// <summary>
        /// Gets or sets the id protocol.
        /// </summary>
        public IIdentAttributeItem ProtocolId { get; set; }

        /// <summary>
        /// Gets or sets the runtime frame scan identification info.
        /// </summary>
        /// <value>
        /// The runtime frame scan identification info.
        /// </value>
        public ScanIdentificationInfo RuntimeFrameScanIdentificationInfo { get; set; }

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        /// <value>
        /// The serial number.
        /// </value>
        public string SerialNumber
        {
            get
            {
                // Null here only if IdSerialNumber was set to null, because
                // SerialNumberIdentification otherwise falls back to it.
                var retVal = this.SerialNumberIdentification;
                if (retVal != null)
                {
                    return retVal.Value;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the serial number identification.
        /// </summary>
        /// <value>
        /// The serial number identification.
        /// </value>
        public IIdentAttributeItem SerialNumberIdentification
        {
            // Returns the first custom value that is non-empty, in the order extended HART, Enp,
            // Im. For example, with IdEnpSerialNumber "" and IdImSerialNumber "A1", the Im item is
            // returned.
            get
            {
                // Lookups pass createIfMissing as false, so reading the serial number never adds
                // items to IdValues.
                var result = this.GetCustomIdentValue("IdExtendedHartSerialNumber");
                if (result != null && !string.IsNullOrEmpty(result.Value))
                {
                    return result;
                }

                result = this.GetCustomIdentValue("IdEnpSerialNumber");
                if (result != null && !string.IsNullOrEmpty(result.Value))
                {
                    return result;
                }

                result = this.GetCustomIdentValue("IdImSerialNumber");
                if (result != null && !string.IsNullOrEmpty(result.Value))
                {
                    return result;
                }

                // The fallback is returned without checking its value, so the caller may get an
                // item whose value is empty.
                result = this.IdSerialNumber;
                return result;
            }
        }

        /// <summary>
        /// Gets the XML scan ident info.
        /// </summary>
        /// <value>
        /// The XML scan ident info.
        /// </value>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "OK here.")]
        public System.Xml.XPath.IXPathNavigable XmlScanIdentInfo
        {
            get
            {
                // The string is parsed again on every get, so changes to XmlScanIdentInfoAsString
                // show on the next read. A null string makes StringReader throw
                // ArgumentNullException, and malformed XML throws XmlException.
                var textReader = new System.IO.StringReader(this.XmlScanIdentInfoAsString);
                // DTDs are parsed, but with a null XmlResolver no external DTD or entity is
                // fetched.
                var settings = new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Parse, XmlResolver = null };
                var xmlReader = System.Xml.XmlReader.Create(textReader, settings);
                // XPathDocument loads the whole input in its constructor, so the readers are not
                // used after this line.
                return new System.Xml.XPath.XPathDocument(xmlReader).CreateNavigator();
            }
        }

        /// <summary>
        /// Gets or sets the XML scan ident info as string.
        /// </summary>
        /// <value>
        /// The XML scan ident info as string.
        /// </value>
        public string XmlScanIdentInfoAsString { get => this.xmlScanIdentInfo; set => this.xmlScanIdentInfo = value; }

        /// <summary>
        /// Gets the custom ident value.
        /// </summary>
        /// <param name="name">Name of custome ident value .</param>
        /// <returns>
        /// Iet corresponding to parameter name.
        /// </returns>
        public IIdentAttributeItem GetCustomIdentValue(string name)
        {
            return this.GetCustomIdentValue(name, false);
        }

        /// <summary>
        /// Gets the custom ident value.
        /// </summary>
        /// <param name="name">Name of custom ident value.</param>
        /// <param name="createIfMissing">if set to <c>true</c> create it if missing.</param>
        /// <returns>
        /// Ident value corresponding to parameter name.
        /// </returns>
        public IIdentAttributeItem GetCustomIdentValue(string name, bool createIfMissing)
        {
            // Names are compared ordinally and case-sensitively. If several items share a name,
            // the first one wins.
            var retVal = this.IdValues.Where(item => item.Name == name).FirstOrDefault();

            // if not found in IdValues insert list with new empty identity attribute item
            // See ScanIdentificationTest MockUp
            if (retVal == null && createIfMissing)
            {
                var customIr = new CustomIdentValue(string.Empty, string.Empty, name);
                // Unlike the items built in the constructor, this one comes from the host's
                // wrapper factory, so Host must be non-null when creating.
                retVal = this.Host.WrapperFactory.CreateIdentAttribute(customIr);
                this.IdValues.Add(retVal);
            }

            // Null when the name is missing and createIfMissing is false.
            return retVal;
        }
    }
}
