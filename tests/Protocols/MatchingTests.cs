/*
 * Rates catalog device types against a scanned device's identification with the HART and Profibus
 * DPV1 handlers. Each test sets scanned values on a ProprietaryScanIdentificationInfo, turns them
 * into identification items and compares them with fake device types. The HART test checks the
 * sorted match list and the Profibus tests check single quality levels. Quality 1 goes with an
 * exact or pattern match, 2 with a different revision, and 6 with a different type or name.
 */
using System.Collections.ObjectModel;
using System.Linq;
using LANLAVAN.BRAMENO.Fdt.Protocols;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.Protocols
{
    public class MatchingTests
    {
        private static readonly string Hart = ProtocolIdDefinitions.Hart;

        private static readonly string Dpv1 = ProtocolIdDefinitions.ProfibusDpv1;

        [Fact]
        public void HartDeviceTypesAreRatedExactAlmostAndNotMatchingAndSortedBestFirst()
        {
            var host = FakeHost.Create(new System.Collections.Generic.List<string>());
            var handler = new ProtocolHandlerHart();
            var device = new ProprietaryScanIdentificationInfo(host, "HART", Hart, null);
            // Manufacturer 17, type 37 and revision 3 form the scanned device that every HART type
            // below is measured against.
            device.IdManufacturer.Value = "17";
            device.IdType.Value = "37";
            device.GetCustomIdentValue(ProtocolHandlerBase.NameIdBusProtocolId, true).Value = Hart;
            device.GetCustomIdentValue(ProtocolHandlerBase.NameIdDeviceRevisionLevel, true).Value = "3";

            // The input order differs from the expected result order, so the assertion also checks
            // the sort; the pattern /3[0-9]/ matches type 37.
            var types = new ReadOnlyCollection<IDtmDeviceTypeInfo>(new IDtmDeviceTypeInfo[]
            {
                HartType("other type", "38", "3"),
                HartType("older revision", "37", "2"),
                HartType("newer revision", "37", "4"),
                HartType("same", "37", "3"),
                HartType("type range", "/3[0-9]/", "3"),
            });
            var matches = handler.GetListOfMatchingDtmDeviceTypes(handler.GetPhysicalDeviceIdentifications(device), types);

            // Same comes before type range, as in the input, both rating 1. An older revision
            // rates 2 and stays compatible, a newer revision rates 2 but is not compatible, and
            // another type rates 6.
            Assert.Equal(new[] { "same:1:True", "type range:1:True", "older revision:2:True", "newer revision:2:False", "other type:6:False" }, matches.Select(m => m.DtmDeviceTypeInfo.Name + ":" + m.Quality + ":" + m.IsCompatible));
        }

        [Fact]
        public void ProfibusDpDeviceTypesAreRatedExactAlmostAndNotMatching()
        {
            var host = FakeHost.Create(new System.Collections.Generic.List<string>());
            var handler = new ProtocolHandlerProfibusDpv1();
            var device = new ProprietaryScanIdentificationInfo(host, "Profibus", Dpv1, null);
            device.IdManufacturer.Value = "26";
            device.IdType.Value = "0x1541";
            // protocol_DP takes the DP path, where the identification number and the revision
            // decide; the PA test below sets protocol_PA instead.
            device.IdBusProtocol.Value = "protocol_DP";
            device.GetCustomIdentValue(ProtocolHandlerBase.NameIdBusProtocolId, true).Value = Dpv1;
            device.GetCustomIdentValue(ProtocolHandlerBase.NameIdDeviceRevisionLevel, true).Value = "1";
            var items = handler.GetPhysicalDeviceIdentifications(device);

            Assert.Equal(1, handler.DetermineQualityLevel(DpType("0x1541", "1"), items));
            // A different revision rates 2 and a different identification number rates 6.
            Assert.Equal(2, handler.DetermineQualityLevel(DpType("0x1541", "2"), items));
            Assert.Equal(6, handler.DetermineQualityLevel(DpType("0x1542", "1"), items));
        }

        [Fact]
        public void ProfibusPaDeviceTypeNameNeedsOnlyToBeContainedInTheDtmTypes()
        {
            var host = FakeHost.Create(new System.Collections.Generic.List<string>());
            var handler = new ProtocolHandlerProfibusDpv1();
            var device = new ProprietaryScanIdentificationInfo(host, "Profibus", Dpv1, null);
            device.IdManufacturer.Value = "26";
            device.IdType.Value = "0x1541";
            device.IdBusProtocol.Value = "protocol_PA";
            device.GetCustomIdentValue(ProtocolHandlerBase.NameIdBusProtocolId, true).Value = Dpv1;
            // The scanned name LP400 only has to be contained in the type's name, so LP400 PA
            // rates 1 and FP500 PA rates 6.
            device.GetCustomIdentValue(ProtocolHandlerBase.NameIdDeviceTypeName, true).Value = "LP400";
            device.GetCustomIdentValue(ProtocolHandlerBase.NameIdDeviceRevisionLevel, true).Value = "1";
            var items = handler.GetPhysicalDeviceIdentifications(device);

            Assert.Equal(1, handler.DetermineQualityLevel(PaType("LP400 PA"), items));
            Assert.Equal(6, handler.DetermineQualityLevel(PaType("FP500 PA"), items));
        }

        /// <summary>
        /// A DP type with bus protocol, identification number and revision only, and no
        /// manufacturer item.
        /// </summary>
        private static IDtmDeviceTypeInfo DpType(string identNumber, string revision)
        {
            return FakeHost.DeviceType(
                "dp",
                Dpv1,
                (ProtocolHandlerBase.NameIdBusProtocolId, Dpv1),
                (ProtocolHandlerBase.NameIdTypeId, identNumber),
                (ProtocolHandlerBase.NameIdDeviceRevisionLevel, revision));
        }

        /// <summary>
        /// A PA type with every identification item fixed except the type name, so only the name
        /// decides the rating.
        /// </summary>
        private static IDtmDeviceTypeInfo PaType(string deviceTypeName)
        {
            return FakeHost.DeviceType(
                "pa",
                Dpv1,
                (ProtocolHandlerBase.NameIdBusProtocolId, Dpv1),
                (ProtocolHandlerBase.NameIdTypeId, "0x1541"),
                (ProtocolHandlerBase.NameIdManufacturer, "26"),
                (ProtocolHandlerBase.NameIdDeviceTypeName, deviceTypeName),
                (ProtocolHandlerBase.NameIdDeviceRevisionLevel, "1"));
        }

        /// <summary>
        /// A HART type with manufacturer 17, whose type may be a /pattern/.
        /// </summary>
        private static IDtmDeviceTypeInfo HartType(string name, string type, string revision)
        {
            return FakeHost.DeviceType(
                name,
                Hart,
                (ProtocolHandlerBase.NameIdBusProtocolId, Hart),
                (ProtocolHandlerBase.NameIdTypeId, type),
                (ProtocolHandlerBase.NameIdManufacturer, "17"),
                (ProtocolHandlerBase.NameIdDeviceRevisionLevel, revision));
        }
    }
}
