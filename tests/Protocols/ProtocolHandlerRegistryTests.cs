/*
 * Checks that the registry maps each known protocol id to its handler regardless of letter case,
 * and falls back to the unknown handler for ids it has no handler for.
 */
using LANLAVAN.BRAMENO.Fdt.Protocols;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.Protocols
{
    public class ProtocolHandlerRegistryTests
    {
        [Fact]
        public void ReturnsTheHandlerOfEachRegisteredIdAndTheUnknownHandlerOtherwise()
        {
            var registry = new ProtocolHandlerRegistry();
            string[] ids =
            {
                ProtocolIdDefinitions.Hart, ProtocolIdDefinitions.ProfibusDpv1, ProtocolIdDefinitions.ProfibusDpv0, ProtocolIdDefinitions.Is1Bus,
                ProtocolIdDefinitions.Sfg500, ProtocolIdDefinitions.Pcp, ProtocolIdDefinitions.Ipc, ProtocolIdDefinitions.Iss,
                ProtocolIdDefinitions.FfH1, ProtocolIdDefinitions.FfHse, ProtocolIdDefinitions.Cdi, ProtocolIdDefinitions.CdiUsb,
                ProtocolIdDefinitions.CdiEthernet, ProtocolIdDefinitions.ModbusOverSerial,
            };
            foreach (string id in ids)
            {
                // Ids are passed lower-cased, so a match shows that the lookup ignores case; the
                // handler's own ProtocolId is compared without case too.
                IProtocolHandler handler = registry.GetProtocolHandlerByProtocolId(id.ToLowerInvariant());
                Assert.Equal(id, handler.ProtocolId, ignoreCase: true);
                Assert.IsNotType<ProtocolHandlerUnknown>(handler);
            }

            // The Modbus-over-TCP id is absent from the list above, so it gets the unknown
            // handler.
            IProtocolHandler unknown = registry.GetProtocolHandlerByProtocolId(ProtocolIdDefinitions.ModbusOverTcp);
            Assert.IsType<ProtocolHandlerUnknown>(unknown);
            // A second lookup of the same unregistered id returns the very same instance.
            Assert.Same(unknown, registry.GetProtocolHandlerByProtocolId(ProtocolIdDefinitions.ModbusOverTcp));
        }
    }
}
