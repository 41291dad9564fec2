/*
 * Checks the protocol helpers that turn proprietary scan answers and DTM device information into
 * identification data. The tests cover parsing a service scan XML answer into identifications, and
 * routing progress and final scan answers through ProprietaryScanHandler by invoke id. They also
 * cover decoding the device information text into named groups and ranges, reading a bus node from
 * a link address, and looking up manufacturer and device type names. Each test builds its input
 * strings or mocks in place and asserts on what the helpers return.
 */
using LANLAVAN.BRAMENO.Fdt.Protocols;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.Protocols
{
    public class ProprietaryScanTests
    {
        [Fact]
        public void CdiScanAnswerGivesOneIdentificationPerDevice()
        {
            // The list is handed to the fake host, and the test expects it to stay empty after
            // parsing.
            var messages = new System.Collections.Generic.List<string>();
            var host = FakeHost.Create(messages);
            // The answer holds a single device element, whose attributes the handler maps into the
            // identification fields checked below.
            var data = new ProprietaryScanHandlerData(ProtocolIdDefinitions.Cdi, null, null, "dtm", host)
            {
                ScanResponse = "<ServiceScan xmlns:ehservicescan=\"x-schema:DTMEHServiceScanSchema.xml\">"
                    + "<ehservicescan:EHServiceDevice ManufacturerId=\"17\" DeviceTypeId=\"37\" SubEHServiceProtocol=\"036D1498-387B-11D4-86E1-00E0987270B9\" "
                    + "Address=\"2\" Tag=\"PT-101\" SerialNumber=\"A1\" SoftwareRevision=\"01.02\" CommandRevision=\"3\"/></ServiceScan>",
            };

            var infos = new ProtocolHandlerCdi().CreateProprietaryScanIdentifications(data);

            Assert.Empty(messages);
            // Assert.Single checks that exactly one identification came back and also returns it.
            var info = Assert.Single(infos);
            Assert.Equal("2", info.IdAddress.Value);
            Assert.Equal("PT-101", info.IdDeviceTag.Value);
            Assert.Equal("A1", info.IdSerialNumber.Value);
            // The command revision has no fixed property, so it is read as a custom identification
            // value under the name the base handler defines.
            Assert.Equal("3", info.GetCustomIdentValue(ProtocolHandlerBase.NameIdCommandRevision).Value);
        }

        [Fact]
        public void AScansFinalAnswerAfterItsProgressReachesTheFinishedHandlerOnce()
        {
            var handler = new ProprietaryScanHandler();
            var finished = new System.Collections.Generic.List<string>();
            // The second callback adds the response held by the sender each time it is called, so
            // the list shows how often the finish was reported and with what text.
            handler.HandleScanResponse("id-1", "dtm", ProtocolIdDefinitions.Cdi, (sender, dtmId, result) => { }, (sender, dtmId, result) => finished.Add(((ProprietaryScanHandlerData)sender).ScanResponse), null);

            // The invoke id is given in upper case and still matches id-1, so the lookup ignores
            // case; the last flag false makes this a progress answer.
            Assert.True(handler.HandleOnScanResponse("ID-1", "<ServiceScan />", false, false));
            Assert.True(handler.HandleOnScanResponse("id-1", "<ServiceScan>all</ServiceScan>", false, true));
            // After the final answer the invoke id is no longer known, so a repeated final answer
            // is refused and not passed on.
            Assert.False(handler.HandleOnScanResponse("id-1", "<ServiceScan />", false, true));
            // Only the final answer's text reaches the finished handler; the progress answer does
            // not.
            Assert.Equal(new[] { "<ServiceScan>all</ServiceScan>" }, finished);
        }

        [Fact]
        public void DtmInformationIsDecodedWithAndWithoutTheDeviceDescriptionRevision()
        {
            // After the line break come manufacturer, device type, device revision level and an
            // optional description revision, separated by dashes.
            var full = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformation("Device X\nDD-Vers.:17-4-1-2");
            Assert.Equal("Device X", full.Groups["description"].Value);
            Assert.Equal("17", full.Groups["manufacturer"].Value);
            Assert.Equal("4", full.Groups["deviceTypeId"].Value);
            Assert.Equal("1", full.Groups["deviceRevLevel"].Value);
            Assert.Equal("2", full.Groups["deviceDescrRev"].Value);

            var shortForm = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformation("Device X\nDD-Vers.:17-4-1");
            Assert.Equal("1", shortForm.Groups["deviceRevLevel"].Value);
            // Without a fourth number the optional group does not match at all, rather than
            // matching an empty value.
            Assert.False(shortForm.Groups["deviceDescrRev"].Success);
        }

        [Fact]
        public void RangeBoundsInTheDeviceInformationAreReadAfterEitherSeparator()
        {
            var deviceType = new Moq.Mock<IDtmDeviceTypeInfo>();
            // The two bounds follow the item name with different separators, = and ::, and both
            // must be read.
            deviceType.SetupGet(t => t.DeviceTypeInformation).Returns("Device X;**HART_REV_MIN=3;**HART_REV_MAX::5");
            var identification = new Moq.Mock<IDtmDeviceIdentification>();
            identification.SetupGet(i => i.DeviceType).Returns(deviceType.Object);

            // The range is built from the MIN and MAX entries for the given item name and joined
            // as min..max, here 3..5, with the pass-through converter leaving the numbers as
            // written.
            var range = ProtocolHandlerCommon.DecodeProprietaryMehtDeviceInformationItem(identification.Object, "HART_REV", ProtocolHandlerBase.NameIdDeviceRevisionLevel, "HART", new ValueConverterPassThrough());

            Assert.Equal("3..5", range.Value);
        }

        [Fact]
        public void FoundationFieldbusAddressIsTheNodeOfTheLinkAddress()
        {
            var handler = new ProtocolHandlerFfH1();
            // From the dotted link address 3.20.0 the middle part, 20, is the node; a plain 20
            // comes back unchanged.
            Assert.Equal("20", handler.ParseBusAddress("3.20.0"));
            Assert.Equal("20", handler.ParseBusAddress("20"));
        }

        [Fact]
        public void ManufacturerAndDeviceTypeNamesAreLookedUpInTheDeviceInformation()
        {
            // Manufacturer 60 with device type 33 is found in the device information, while a
            // manufacturer id with no entry, 27, yields an empty string rather than an error.
            var hart = ProtocolHandlerHart.GetManufacturerAndDeviceTypeName(60, 33);
            Assert.Equal("Corvale Instruments", hart.ManufacturerName);
            Assert.Equal("CV-210 Pressure Transmitter", hart.DeviceTypeName);
            Assert.Equal("Meridal Automation", ProtocolHandlerProfibus.GetManufacturerName(26));
            Assert.Equal(string.Empty, ProtocolHandlerProfibus.GetManufacturerName(27));
        }
    }
}
