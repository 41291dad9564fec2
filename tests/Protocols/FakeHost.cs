/*
 * Builds mocked pieces for the protocol handler tests. One is a container host with a wrapper
 * factory, a user interface that records message text into the caller's list, and a real protocol
 * handler registry. The other is a catalog device type whose identification items for a single
 * protocol id are built from id and value pairs. Lookups by string or Guid protocol id give those
 * items only for that id, ignoring case, and null for any other.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LANLAVAN.BRAMENO.Fdt.DefaultWrapper;
using LANLAVAN.BRAMENO.Fdt.Protocols;
using LANLAVAN.BRAMENO.UI;
using Moq;
using OEMFDTContainer.Runtime;

namespace LANLAVAN.BRAMENO.Fdt.Tests.Protocols
{
    /// <summary>Fakes of the host and of catalog device types for the protocol handlers.</summary>
    internal static class FakeHost
    {
        /// <summary>A host whose wrapper factory wraps attributes in the product's IdentAttributeItem; messages go to the list.</summary>
        public static IFdtContainerHost Create(List<string> messages)
        {
            var host = new Mock<IFdtContainerHost>();
            var factory = new Mock<IFdtContainerWrapperFactory>();
            // Each wrapped attribute becomes a real IdentAttributeItem tied to this host.
            factory.Setup(f => f.CreateIdentAttribute(It.IsAny<IdentAttribute>())).Returns((IdentAttribute a) => new IdentAttributeItem(host.Object, a));
            var ui = new Mock<IUIHost>();
            // Three DisplayMessage overloads are set up, so a message is recorded whichever of
            // them a handler calls; only the message text is kept.
            ui.Setup(u => u.DisplayMessage(It.IsAny<string>(), It.IsAny<string>())).Callback((string m, string c) => messages.Add(m));
            ui.Setup(u => u.DisplayMessage(It.IsAny<string>(), It.IsAny<string>(), It.IsAny<MessageButton>(), It.IsAny<MessageType>())).Callback((string m, string c, MessageButton b, MessageType t) => messages.Add(m));
            ui.Setup(u => u.DisplayMessage(It.IsAny<string>(), It.IsAny<string>(), It.IsAny<MessageButton>(), It.IsAny<MessageType>(), It.IsAny<DefaultMessageButton>())).Callback((string m, string c, MessageButton b, MessageType t, DefaultMessageButton d) => messages.Add(m));
            host.SetupGet(h => h.WrapperFactory).Returns(factory.Object);
            host.SetupGet(h => h.UserInterface).Returns(ui.Object);
            host.SetupGet(h => h.ProtocolHandlerRegistry).Returns(new ProtocolHandlerRegistry());
            return host.Object;
        }

        /// <summary>An enabled DTM device type with the identification items of one protocol; a value "/x/" is the regular expression x.</summary>
        public static IDtmDeviceTypeInfo DeviceType(string name, string protocolId, params (string Id, string Value)[] identification)
        {
            // Each pair becomes an identification item named by its id, whose attribute holds the
            // plain value or the regular expression that Value builds.
            var items = identification
                .Select(i => (IDeviceIdentificationItem)new LANLAVAN.BRAMENO.Fdt.Scanning.DeviceIdentificationItem(i.Id, new Helpers.TranslatableString(i.Id), new IdentAttributeItem(null, Value(i.Id, i.Value))))
                .ToList()
                .AsReadOnly();
            var vendor = new Mock<IDtmDeviceVendor>();
            vendor.SetupGet(v => v.Name).Returns("vendor");
            var type = new Mock<IDtmDeviceTypeInfo>();
            type.SetupGet(t => t.Name).Returns(name);
            type.SetupGet(t => t.Enabled).Returns(true);
            type.SetupGet(t => t.Vendor).Returns(vendor.Object);
            // The general identification list stays empty; only the by-protocol lookups give
            // items.
            type.SetupGet(t => t.DeviceIdentifications).Returns(new ReadOnlyCollection<IDtmDeviceIdentification>(new IDtmDeviceIdentification[0]));
            type.Setup(t => t.GetDtmDeviceIdentificationsByProtocol(It.IsAny<string>())).Returns((string id) => string.Equals(id, protocolId, StringComparison.OrdinalIgnoreCase) ? items : null);
            // Guid.ToString gives lower-case hex, and the case-insensitive compare lets an
            // upper-case protocol id match as well.
            type.Setup(t => t.GetDtmDeviceIdentificationsByProtocol(It.IsAny<Guid>())).Returns((Guid id) => string.Equals(id.ToString(), protocolId, StringComparison.OrdinalIgnoreCase) ? items : null);
            return type.Object;
        }

        private static CustomIdentValue Value(string id, string value)
        {
            // Length over 1 keeps a lone "/" as a plain value. For example, "/3[0-9]/" gives an
            // empty value with the pattern 3[0-9].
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
