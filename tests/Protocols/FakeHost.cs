using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LANLAVAN.BRAMENO.Fdt.DefaultWrapper;
using LANLAVAN.BRAMENO.Fdt.Protocols;
using LANLAVAN.BRAMENO.UI;
using OEMFDTContainer.Runtime;

namespace LANLAVAN.BRAMENO.Fdt.Tests.Protocols
{
    /// <summary>A host whose wrapper factory wraps attributes in the product's IdentAttributeItem.</summary>
    internal sealed class FakeHost : IFdtContainerHost, IFdtContainerWrapperFactory, IUIHost
    {
        public List<string> Messages { get; } = new List<string>();

        public IUIHost UserInterface => this;

        public IFdtContainerWrapperFactory WrapperFactory => this;

        public IProtocolHandlerRegistry ProtocolHandlerRegistry { get; } = new ProtocolHandlerRegistry();

        public IFdtContainer FdtContainer => null;

        public int CommunicationRetries => 0;

        public IIdentAttributeItem CreateIdentAttribute(IdentAttribute identAttribute) => new IdentAttributeItem(this, identAttribute);

        public IScanIdentificationInfo CreateScanIdentificationInfo(ScanIdentificationInfo scanIdentificationInfo) => throw new NotSupportedException();

        public ResultMessage DisplayMessage(string message, string caption, MessageButton buttons, MessageType messageType, DefaultMessageButton defaultButton)
        {
            this.Messages.Add(message);
            return ResultMessage.OK;
        }

        public ResultMessage DisplayMessage(string message, string caption) => this.DisplayMessage(message, caption, MessageButton.OK, MessageType.Note, DefaultMessageButton.None);
    }

    /// <summary>A DTM device type of the catalog with the identification items of one protocol.</summary>
    internal sealed class FakeDtmDeviceType : IDtmDeviceTypeInfo
    {
        private readonly string protocolId;
        private readonly ReadOnlyCollection<IDeviceIdentificationItem> items;

        public FakeDtmDeviceType(string name, string protocolId, params (string Id, string Value)[] identification)
        {
            this.Name = name;
            this.protocolId = protocolId;
            var list = new List<IDeviceIdentificationItem>();
            foreach (var (id, value) in identification)
            {
                list.Add(new LANLAVAN.BRAMENO.Fdt.Scanning.DeviceIdentificationItem(id, new Helpers.TranslatableString(id), new IdentAttributeItem(null, new CustomIdentValue(id, value, id))));
            }

            this.items = list.AsReadOnly();
        }

        public string Name { get; }

        public bool Enabled { get; set; } = true;

        public IDtmDeviceVendor Vendor { get; } = new FakeVendor();

        public ReadOnlyCollection<IDtmDeviceIdentification> DeviceIdentifications => new ReadOnlyCollection<IDtmDeviceIdentification>(new IDtmDeviceIdentification[0]);

        public ReadOnlyCollection<IDeviceIdentificationItem> GetDtmDeviceIdentificationsByProtocol(string id) =>
            string.Equals(id, this.protocolId, StringComparison.OrdinalIgnoreCase) ? this.items : null;

        public ReadOnlyCollection<IDeviceIdentificationItem> GetDtmDeviceIdentificationsByProtocol(Guid id) => this.GetDtmDeviceIdentificationsByProtocol(id.ToString());

        public string Version => "1";
        public string DeviceTypeDate => null;
        public IDtmInfo Dtm => null;
        public global::Fdt.Dtm.DtmCategory DtmType => global::Fdt.Dtm.DtmCategory.Device;
        public Version FdtVersion => new Version(1, 2);
        public bool IsPlaceholderFieldDevice => false;
        public string DeviceTypeInformation => string.Empty;
        public IFdtContainerHost Host => null;
        public ReadOnlyCollection<IDtmDeviceClassification> Classifications => null;
        public ReadOnlyCollection<IDtmProtocol> RequiredProtocols => null;
        public ReadOnlyCollection<IDtmProtocol> SupportedProtocols => null;

        private sealed class FakeVendor : IDtmDeviceVendor
        {
            public string Name => "vendor";
        }
    }
}
