using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Xml.XPath;
using LANLAVAN.BRAMENO.Fdt.DefaultWrapper;
using OEMFDTContainer.Runtime;
using IdentAttributeItemWrapper = LANLAVAN.BRAMENO.Fdt.DefaultWrapper.IdentAttributeItem;

namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    /// <summary>
    /// This ScanIdentificationInfo's gets its data from the underlying legacy API and does not provide anything else.
    /// </summary>
    [CLSCompliant(false)]
    public class ReadFromDeviceOnlyScanIdentificationInfo : IScanIdentificationInfo, IFsmPhysicalDeviceInformation
    {
        /// <summary>
        /// Every field has a public setter except idValues. Its setter is private, so only the
        /// constructors replace the collection, though callers can still change its items.
        /// </summary>
        private string busAddress;
        private IFdtContainerHost host;
        private IIdentAttributeItem idAddress;
        private IIdentAttributeItem idBusProtocol;
        private IIdentAttributeItem idBusProtocolVersion;
        private IIdentAttributeItem idDeviceTag;
        private IIdentAttributeItem idHardwareRevision;
        private IIdentAttributeItem idManufacturer;
        private IIdentAttributeItem idSerialNumber;
        private IIdentAttributeItem idSoftwareRevision;
        private IIdentAttributeItem idSupportLevel;
        private IIdentAttributeItem idType;
        private Collection<IIdentAttributeItem> idValues;
        private IIdentAttributeItem protocolId;
        private OEMFDTContainer.Runtime.ScanIdentificationInfo runtimeFrameScanIdentificationInfo;
        private string xmlScanIdentInfoAsString;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadFromDeviceOnlyScanIdentificationInfo"/> class.
        /// </summary>
        /// <param name="host">The host.</param>
        /// <param name="address">The address.</param>
        /// <param name="deviceTag">The device tag.</param>
        /// <param name="busProtocolSpecificName">Name of the bus protocol.</param>
        /// <param name="busProtocolId">The bus protocol id.</param>
        public ReadFromDeviceOnlyScanIdentificationInfo(
            IFdtContainerHost host, string address, string deviceTag, 
            string busProtocolSpecificName, string busProtocolId)
        {
            // Host is stored as given and is needed later by GetCustomIdentValue when it creates a
            // missing entry. Address, tag, protocol name and protocol id come from the arguments,
            // and every other item starts with an empty value.
            Host = host;
            BusAddress = address;
            IdAddress = new IdentAttributeItemWrapper(host,
                new CustomIdentValue("IdAddress", address, "IdAddress"));
            // The protocol-specific name goes in the first argument and the id is the value. The
            // same id is also stored in ProtocolId below.
            IdBusProtocol = new IdentAttributeItemWrapper(host,
                new CustomIdentValue(busProtocolSpecificName, busProtocolId, "IdBusProtocol"));
            IdBusProtocolVersion = new IdentAttributeItemWrapper(host,
                new CustomIdentValue("IdBusProtocolVersion", string.Empty, "IdBusProtocolVersion"));
            IdDeviceTag = new IdentAttributeItemWrapper(host,
                new CustomIdentValue("IdDeviceTag", deviceTag, "IdDeviceTag"));
            IdHardwareRevision = new IdentAttributeItemWrapper(host,
                new CustomIdentValue("IdHardwareRevision", string.Empty, "IdHardwareRevision"));
            IdManufacturer = new IdentAttributeItemWrapper(host,
                new CustomIdentValue("IdManufacturer", string.Empty, "IdManufacturer"));
            IdSerialNumber = new IdentAttributeItemWrapper(host,
                new CustomIdentValue("IdSerialNumber", string.Empty, "IdSerialNumber"));
            IdSoftwareRevision = new IdentAttributeItemWrapper(host,
                new CustomIdentValue("IdSoftwareRevision", string.Empty, "IdSoftwareRevision"));
            IdSupportLevel = new IdentAttributeItemWrapper(host,
                new CustomIdentValue("IdSupportLevel", string.Empty, "IdSupportLevel"));
            IdType = new IdentAttributeItemWrapper(host,
                new CustomIdentValue("IdTypeID", string.Empty, "IdTypeID"));
            // IdValues starts empty. GetCustomIdentValue without creation therefore returns null,
            // and SerialNumberIdentification falls back to IdSerialNumber.
            IdValues = new Collection<IIdentAttributeItem>();
            ProtocolId = new IdentAttributeItemWrapper(host,
                new CustomIdentValue("IdProtocolId", busProtocolId, "IdProtocolId"));
            // Neither constructor sets runtime or XML data, so XmlScanIdentInfo returns null until
            // XmlScanIdentInfoAsString is assigned.
            RuntimeFrameScanIdentificationInfo = null;
            XmlScanIdentInfoAsString = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadFromDeviceOnlyScanIdentificationInfo"/> class.
        /// </summary>
        /// <param name="host">The host.</param>
        /// <param name="physicalDeviceIdentificationSource">The physical device identification source.</param>
        public ReadFromDeviceOnlyScanIdentificationInfo(
            IFdtContainerHost host, IPhysicalDeviceIdentification physicalDeviceIdentificationSource)
        {
            // Only the source is checked for null; host is stored unchecked.
            if (physicalDeviceIdentificationSource == null)
            {
                throw new ArgumentNullException("physicalDeviceIdentificationSource");
            }

            Host = host;
            // Each named lookup falls back to an empty item when the source lacks that name, so a
            // missing item does not leave its property null.
            var identificationItem = physicalDeviceIdentificationSource.GetIdentificationItem("IdAddress");
            if (identificationItem != null)
            {
                // BusAddress keeps the plain value, while IdAddress keeps the source's item.
                BusAddress = identificationItem.Value;
                IdAddress = identificationItem.IdentAttributeItem;
            }
            else
            {
                BusAddress = string.Empty;
                IdAddress = new IdentAttributeItemWrapper(host,
                    new CustomIdentValue("IdAddress", string.Empty, "IdAddress"));
            }

            identificationItem = physicalDeviceIdentificationSource.GetIdentificationItem("IdBusProtocol");
            // Unlike the other fallbacks, this one has an empty first argument, because the
            // protocol-specific name is unknown without the source item.
            IdBusProtocol = identificationItem != null
                ? identificationItem.IdentAttributeItem
                : new IdentAttributeItemWrapper(host,
                    new CustomIdentValue(string.Empty, string.Empty, "IdBusProtocol"));

            identificationItem = physicalDeviceIdentificationSource.GetIdentificationItem("IdBusProtocolVersion");
            IdBusProtocolVersion = identificationItem != null
                ? identificationItem.IdentAttributeItem
                : new IdentAttributeItemWrapper(host,
                    new CustomIdentValue("IdBusProtocolVersion", string.Empty, "IdBusProtocolVersion"));

            identificationItem = physicalDeviceIdentificationSource.GetIdentificationItem("IdDeviceTag");
            IdDeviceTag = identificationItem != null
                ? identificationItem.IdentAttributeItem
                : new IdentAttributeItemWrapper(host,
                    new CustomIdentValue("IdDeviceTag", string.Empty, "IdDeviceTag"));

            identificationItem = physicalDeviceIdentificationSource.GetIdentificationItem("IdHardwareRevision");
            IdHardwareRevision = identificationItem != null
                ? identificationItem.IdentAttributeItem
                : new IdentAttributeItemWrapper(host,
                    new CustomIdentValue("IdHardwareRevision", string.Empty, "IdHardwareRevision"));

            identificationItem = physicalDeviceIdentificationSource.GetIdentificationItem("IdManufacturer");
            IdManufacturer = identificationItem != null
                ? identificationItem.IdentAttributeItem
                : new IdentAttributeItemWrapper(host,
                    new CustomIdentValue("IdManufacturer", string.Empty, "IdManufacturer"));

            identificationItem = physicalDeviceIdentificationSource.GetIdentificationItem("IdSerialNumber");
            IdSerialNumber = identificationItem != null
                ? identificationItem.IdentAttributeItem
                : new IdentAttributeItemWrapper(host,
                    new CustomIdentValue("IdSerialNumber", string.Empty, "IdSerialNumber"));

            identificationItem = physicalDeviceIdentificationSource.GetIdentificationItem("IdSoftwareRevision");
            IdSoftwareRevision = identificationItem != null
                ? identificationItem.IdentAttributeItem
                : new IdentAttributeItemWrapper(host,
                    new CustomIdentValue("IdSoftwareRevision", string.Empty, "IdSoftwareRevision"));

            // The support level is never read from the source and always starts empty.
            IdSupportLevel = new IdentAttributeItemWrapper(host,
                    new CustomIdentValue("IdSupportLevel", string.Empty, "IdSupportLevel"));

            identificationItem = physicalDeviceIdentificationSource.GetIdentificationItem("IdTypeID");
            IdType = identificationItem != null
                ? identificationItem.IdentAttributeItem
                : new IdentAttributeItemWrapper(host,
                    new CustomIdentValue("IdTypeID", string.Empty, "IdTypeID"));

            IdValues = new Collection<IIdentAttributeItem>();
            // Every item the source lists is collected, independently of the named lookups above.
            // This makes entries such as the serial number variants reachable through
            // GetCustomIdentValue.
            foreach (var idItem in physicalDeviceIdentificationSource.IdentificationItems)
            {
                IdValues.Add(idItem.IdentAttributeItem);
            }

            // The source item is looked up as "IdBusProtocolId" but stored under "IdProtocolId",
            // and only its value is carried into a new item.
            identificationItem = physicalDeviceIdentificationSource.GetIdentificationItem("IdBusProtocolId");
            ProtocolId = identificationItem != null
                ? new IdentAttributeItemWrapper(host,
                    new CustomIdentValue("IdProtocolId", identificationItem.Value, "IdProtocolId"))
                : new IdentAttributeItemWrapper(host,
                    new CustomIdentValue("IdProtocolId", string.Empty, "IdProtocolId"));

            RuntimeFrameScanIdentificationInfo = null;
            XmlScanIdentInfoAsString = null;
        }

        /// <summary>
        /// Gets or sets the bus address.
        /// </summary>
        /// <value>The bus address.</value>
        public string BusAddress
        {
            get
            {
                return this.busAddress;
            }

            set
            {
                this.busAddress = value;
            }
        }

        /// <summary>
        /// Gets the device tag.
        /// </summary>
        /// <value>The device tag.</value>
        public string DeviceTag
        {
            get
            {
                // This getter reads through IdDeviceTag, so assigning null to that property makes
                // it throw NullReferenceException. ManufacturerId and DeviceTypeId behave the same
                // way.
                return this.IdDeviceTag.Value;
            }
        }

        /// <summary>
        /// Gets the device type id.
        /// </summary>
        /// <value>The device type id.</value>
        public string DeviceTypeId
        {
            get
            {
                return this.IdType.Value;
            }
        }

        /// <summary>
        /// Gets or sets the host.
        /// </summary>
        /// <value>The host.</value>
        public IFdtContainerHost Host
        {
            get
            {
                return this.host;
            }

            set
            {
                this.host = value;
            }
        }

        /// <summary>
        /// Gets or sets the id address.
        /// </summary>
        /// <value>The id address.</value>
        public IIdentAttributeItem IdAddress
        {
            get
            {
                return this.idAddress;
            }

            set
            {
                this.idAddress = value;
            }
        }

        /// <summary>
        /// Gets or sets the id bus protocol.
        /// </summary>
        /// <value>The id bus protocol.</value>
        public IIdentAttributeItem IdBusProtocol
        {
            get
            {
                return this.idBusProtocol;
            }

            set
            {
                this.idBusProtocol = value;
            }
        }

        /// <summary>
        /// Gets or sets the id bus protocol version.
        /// </summary>
        /// <value>The id bus protocol version.</value>
        public IIdentAttributeItem IdBusProtocolVersion
        {
            get
            {
                return this.idBusProtocolVersion;
            }

            set
            {
                this.idBusProtocolVersion = value;
            }
        }

        /// <summary>
        /// Gets or sets the id device tag.
        /// </summary>
        /// <value>The id device tag.</value>
        public IIdentAttributeItem IdDeviceTag
        {
            get
            {
                return this.idDeviceTag;
            }

            set
            {
                this.idDeviceTag = value;
            }
        }

        /// <summary>
        /// Gets or sets the id hardware revision.
        /// </summary>
        /// <value>The id hardware revision.</value>
        public IIdentAttributeItem IdHardwareRevision
        {
            get
            {
                return this.idHardwareRevision;
            }

            set
            {
                this.idHardwareRevision = value;
            }
        }

        /// <summary>
        /// Gets or sets the id manufacturer.
        /// </summary>
        /// <value>The id manufacturer.</value>
        public IIdentAttributeItem IdManufacturer
        {
            get
            {
                return this.idManufacturer;
            }

            set
            {
                this.idManufacturer = value;
            }
        }

        /// <summary>
        /// Gets or sets the id serial number.
        /// </summary>
        /// <value>The id serial number.</value>
        public IIdentAttributeItem IdSerialNumber
        {
            get
            {
                return this.idSerialNumber;
            }

            set
            {
                this.idSerialNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets the id software revision.
        /// </summary>
        /// <value>The id software revision.</value>
        public IIdentAttributeItem IdSoftwareRevision
        {
            get
            {
                return this.idSoftwareRevision;
            }

            set
            {
                this.idSoftwareRevision = value;
            }
        }

        /// <summary>
        /// Gets or sets the id support level.
        /// </summary>
        /// <value>The id support level.</value>
        public IIdentAttributeItem IdSupportLevel
        {
            get
            {
                return this.idSupportLevel;
            }

            set
            {
                this.idSupportLevel = value;
            }
        }

        /// <summary>
        /// Gets or sets the id type.
        /// </summary>
        /// <value>The id type.</value>
        public IIdentAttributeItem IdType
        {
            get
            {
                return this.idType;
            }

            set
            {
                this.idType = value;
            }
        }

        /// <summary>
        /// Gets the id values.
        /// </summary>
        /// <value>The id values.</value>
        public Collection<IIdentAttributeItem> IdValues
        {
            get
            {
                return this.idValues;
            }

            private set
            {
                this.idValues = value;
            }
        }

        /// <summary>
        /// Gets the manufacturer id.
        /// </summary>
        /// <value>The manufacturer id.</value>
        public string ManufacturerId
        {
            get
            {
                return this.IdManufacturer.Value;
            }
        }

        /// <summary>
        /// Gets or sets the protocol id.
        /// </summary>
        /// <value>The protocol id.</value>
        public IIdentAttributeItem ProtocolId
        {
            get
            {
                return this.protocolId;
            }

            set
            {
                this.protocolId = value;
            }
        }

        /// <summary>
        /// Gets or sets the runtime frame scan identification info.
        /// </summary>
        /// <value>The runtime frame scan identification info.</value>
        public OEMFDTContainer.Runtime.ScanIdentificationInfo RuntimeFrameScanIdentificationInfo
        {
            get
            {
                return this.runtimeFrameScanIdentificationInfo;
            }

            set
            {
                this.runtimeFrameScanIdentificationInfo = value;
            }
        }

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        /// <value>The serial number.</value>
        public string SerialNumber
        {
            get
            {
                // Returns an empty string, never null, when no serial number item is available.
                var serialNumberIdentification = this.SerialNumberIdentification;
                if (serialNumberIdentification != null)
                {
                    return serialNumberIdentification.Value;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the serial number identification.
        /// </summary>
        /// <value>The serial number identification.</value>
        public IIdentAttributeItem SerialNumberIdentification
        {
            get
            {
                // Priority order is IdExtendedHartSerialNumber, IdEnpSerialNumber,
                // IdImSerialNumber, then IdSerialNumber. An entry that exists but has an empty
                // value is skipped, while the final fallback is returned even if empty.
                var identAttributeItem = this.GetCustomIdentValue("IdExtendedHartSerialNumber");
                if (identAttributeItem != null && !string.IsNullOrEmpty(identAttributeItem.Value))
                {
                    return identAttributeItem;
                }

                identAttributeItem = this.GetCustomIdentValue("IdEnpSerialNumber");
                if (identAttributeItem != null && !string.IsNullOrEmpty(identAttributeItem.Value))
                {
                    return identAttributeItem;
                }

                identAttributeItem = this.GetCustomIdentValue("IdImSerialNumber");
                if (identAttributeItem != null && !string.IsNullOrEmpty(identAttributeItem.Value))
                {
                    return identAttributeItem;
                }

                return this.IdSerialNumber;
            }
        }

        /// <summary>
        /// Gets the XML scan identification info.
        /// </summary>
        /// <value>The XML scan identification info.</value>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", 
            Justification = "OK here.")]
        public IXPathNavigable XmlScanIdentInfo
        {
            get
            {
                // Null and empty both return null without any parse attempt.
                if (string.IsNullOrEmpty(this.XmlScanIdentInfoAsString))
                {
                    return null;
                }

                // The string is parsed again on every read, and each call returns a new navigator.
                // Text that is not well-formed XML makes XPathDocument throw an XmlException.
                var stringReader = new StringReader(this.XmlScanIdentInfoAsString);
                return new XPathDocument(stringReader).CreateNavigator();
            }
        }

        /// <summary>
        /// Gets or sets the XML scan identification info as string.
        /// </summary>
        /// <value>The XML scan identification info as string.</value>
        public string XmlScanIdentInfoAsString
        {
            get
            {
                return this.xmlScanIdentInfoAsString;
            }

            set
            {
                this.xmlScanIdentInfoAsString = value;
            }
        }

        /// <summary>
        /// Gets the custom ident value.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public IIdentAttributeItem GetCustomIdentValue(string name)
        {
            // Never adds an entry; returns null when no item has this name.
            return this.GetCustomIdentValue(name, false);
        }

        /// <summary>
        /// Gets the custom ident value.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="createIfMissing">if set to <c>true</c> [create if missing].</param>
        /// <returns></returns>
        public IIdentAttributeItem GetCustomIdentValue(string name, bool createIfMissing)
        {
            // String == compares ordinally and case-sensitively. When names are duplicated, the
            // first match in IdValues wins.
            var customIdentValues = from item in this.IdValues
                                    where item.Name == name
                                    select item;

            var newIdentAttribute = customIdentValues.FirstOrDefault();

            // The new entry is added to IdValues, so a second call with the same name returns it
            // instead of creating another. Host must be set, because the item comes from
            // Host.WrapperFactory.
            if (newIdentAttribute == null && createIfMissing)
            {
                // Only the name is known here, so the other two arguments start empty.
                var newCustomIdentValue = new CustomIdentValue(string.Empty, string.Empty, name);
                newIdentAttribute = this.Host.WrapperFactory.CreateIdentAttribute(newCustomIdentValue);
                this.IdValues.Add(newIdentAttribute);
            }

            return newIdentAttribute;
        }
    }
}
