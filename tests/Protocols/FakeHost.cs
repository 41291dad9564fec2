using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LANLAVAN.BRAMENO.Fdt.DefaultWrapper;
using LANLAVAN.BRAMENO.Fdt.Protocols;
using LANLAVAN.BRAMENO.Fdt.Tests.Fakes;
using LANLAVAN.BRAMENO.UI;
using OEMFDTContainer.Runtime;

namespace LANLAVAN.BRAMENO.Fdt.Tests.Protocols
{
    /// <summary>Fakes of the host and of catalog device types for the protocol handlers.</summary>
    internal static class FakeHost
    {
        /// <summary>A host whose wrapper factory wraps attributes in the product's IdentAttributeItem; messages go to the list.</summary>
        public static IFdtContainerHost Create(List<string> messages)
        {
            IFdtContainerHost host = null;
            var factory = Fake.Of<IFdtContainerWrapperFactory>(("CreateIdentAttribute", a => new IdentAttributeItem(host, (IdentAttribute)a[0])));
            var ui = Fake.Of<IUIHost>(("DisplayMessage", a => { messages.Add((string)a[0]); return ResultMessage.OK; }));
            var registry = new ProtocolHandlerRegistry();
            host = Fake.Of<IFdtContainerHost>(("get_WrapperFactory", a => factory), ("get_UserInterface", a => ui), ("get_ProtocolHandlerRegistry", a => registry));
            return host;
        }

        /// <summary>An enabled DTM device type with the identification items of one protocol; a value "/x/" is the regular expression x.</summary>
        public static IDtmDeviceTypeInfo DeviceType(string name, string protocolId, params (string Id, string Value)[] identification)
        {
            var items = identification
                .Select(i => (IDeviceIdentificationItem)new LANLAVAN.BRAMENO.Fdt.Scanning.DeviceIdentificationItem(i.Id, new Helpers.TranslatableString(i.Id), new IdentAttributeItem(null, Value(i.Id, i.Value))))
                .ToList()
                .AsReadOnly();
            var vendor = Fake.Of<IDtmDeviceVendor>(("get_Name", a => "vendor"));
            return Fake.Of<IDtmDeviceTypeInfo>(
                ("get_Name", a => name),
                ("get_Enabled", a => true),
                ("get_Vendor", a => vendor),
                ("get_DeviceIdentifications", a => new ReadOnlyCollection<IDtmDeviceIdentification>(new IDtmDeviceIdentification[0])),
                ("GetDtmDeviceIdentificationsByProtocol", a => string.Equals(a[0].ToString(), protocolId, StringComparison.OrdinalIgnoreCase) ? items : null));
        }

        private static CustomIdentValue Value(string id, string value)
        {
            if (value.Length > 1 && value.StartsWith("/") && value.EndsWith("/"))
            {
                var regex = new CustomIdentValue(id, string.Empty, id);
                regex.RegexAttributes.RegularExpressions.Add(value.Substring(1, value.Length - 2));
                return regex;
            }

            return new CustomIdentValue(id, value, id);
        }
    }
}
