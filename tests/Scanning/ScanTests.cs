/*
 * Runs whole scans of communication channels inside a started container built by FrameFixture,
 * using either the HART plant written in this file or the fixture's own plant. Each test picks or
 * adds a communication DTM and calls Scan, which queues the answers to the action questions,
 * starts the channel's scan task and waits until the user interface is unlocked. The assertions
 * read the scan result items, their state texts and the child DTMs the answers caused to be added.
 * Other tests cover devices that stay silent or fail to be read, and the identification values the
 * protocol readers fill in.
 */
using System;
using System.Linq;
using LANLAVAN.BRAMENO.EventArguments;
using LANLAVAN.BRAMENO.Fdt.DefaultWrapper;
using LANLAVAN.BRAMENO.Fdt.Protocols;
using LANLAVAN.BRAMENO.Fdt.Scanning;
using LANLAVAN.BRAMENO.Fdt.UI.Wpf;
using Moq;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.Scanning
{
    /// <summary>
    /// Scans and online reads through a started FdtContainer and the runtime stand-in's plant.
    /// </summary>
    [Collection("Frame")]
    public class ScanTests
    {
        /// <summary>
        /// The protocol id used both inside the plant text and to fetch the protocol handler from
        /// the registry.
        /// </summary>
        private const string Hart = "036D1498-387B-11D4-86E1-00E0987270B9";

        /// <summary>A HART modem (FDT 1.2) whose loop holds two PH200 at 0 and 2 and, at 3, one that does not answer online.</summary>
        private static readonly string Plant =
            "<Plant>" +
            "<DtmType Id='7c1a0001-5e1f-4a51-9c11-000000000001' Name='HART Modem' Vendor='V' Version='1.0' Fdt='1.2' Category='Communication'><Supports Protocol='" + Hart + "' Name='HART' /></DtmType>" +
            "<DtmType Id='7c1a0005-5e1f-4a51-9c11-000000000005' Name='PH200' Vendor='V' Version='1.0' Fdt='1.2' Category='Device'><Requires Protocol='" + Hart + "' Name='HART' />" +
            "<Identification Protocol='" + Hart + "' ManufacturerId='17' DeviceTypeId='37' SoftwareRevision='1' HardwareRevision='1.0' BusProtocol='HART'><Value Name='IdDeviceRevisionLevel' Value='3' /></Identification></DtmType>" +
            "<Bus DtmType='7c1a0001-5e1f-4a51-9c11-000000000001' Channel='HART' Protocol='" + Hart + "'>{0}</Bus></Plant>";

        /// <summary>
        /// Builds one device element of the plant; the serial number is the device id read as
        /// hexadecimal, so 123456 gives 1193046, the value the HART reader test expects.
        /// </summary>
        private static string Device(string address, string deviceId, string answers = "true") =>
            "<Device Address='" + address + "' Tag='PT-" + address + "' SerialNumber='" + Convert.ToInt32(deviceId, 16) + "' Answers='" + answers + "'>" +
            "<Ident Name='ManufacturerId' Value='17' /><Ident Name='DeviceType' Value='37' /><Ident Name='UniversalRevision' Value='6' />" +
            "<Ident Name='DeviceRevision' Value='3' /><Ident Name='SoftwareRevision' Value='1' /><Ident Name='HardwareRevision' Value='1' />" +
            "<Ident Name='DeviceId' Value='" + deviceId + "' /></Device>";

        [Fact]
        public void ScanListsANewAndAnIdenticalDeviceAndAddsTheNewOneUnderTheChannel()
        {
            // The format call puts both devices into the {0} placeholder inside the Bus element.
            using (var frame = new FrameFixture(string.Format(Plant, Device("0", "123456") + Device("2", "123457"))))
            {
                var channel = HartChannel(frame);
                Scan(frame, channel, "1", "2"); // add the device at 0, not the one at 2

                // The second scan runs on a channel that already holds the device added by the
                // first scan.
                var scan = Scan(frame, channel);

                // The device at 0 now matches an existing child by type and serial number, while
                // the one at 2, skipped by the first scan, is still reported as new.
                Assert.Equal(new[] { "0:" + TestHost.Text("ScanResultItemStateDeviceTypeAndSerialNumberIdenticalText"), "2:" + TestHost.Text("ScanResultItemStateNewDeviceFoundText") }, scan.ScanResultItems.Select(i => i.Address + ":" + ((ScanResultItemState)((ScanResultItem)i).State).Text));
                // Sorting makes the comparison independent of the order in which the children were
                // added.
                Assert.Equal(new[] { "0:PH200", "2:PH200" }, channel.ChildDtms.Select(d => d.BusAddress + ":" + d.DtmTypeInfo.Name).OrderBy(s => s));
            }
        }

        [Fact]
        public void AnFdt2ScanFindsAGatewayThatIsAddedAndScannedAndASecondScanFindsEachDeviceIdentical()
        {
            using (var frame = new FrameFixture())
            {
                // Adding a PROFIBUS master from the fixture's catalog gives the single channel
                // that is scanned.
                var comm = frame.Container.CreateProject("P").NetworkTopology.HostPC.AddCommDtm(frame.DeviceType("PROFIBUS DP-V1 Master"));
                var channel = comm.CommChannels.Single();

                Scan(frame, channel, "1", "1", string.Empty, string.Empty, string.Empty, string.Empty); // add LT-201, FT-202, add and scan the gateway at 10: its channel, add its devices

                Assert.Equal(new[] { "Flow Meter FP500 PA", "Level Transmitter LP400 PA", "Remote IO HART Gateway" }, channel.ChildDtms.Select(d => d.DtmTypeInfo.Name).OrderBy(s => s));
                var gateway = channel.ChildDtms.Single(d => d.BusAddress == "10");
                var devices = gateway.CommChannels.Single().ChildDtms;
                Assert.Equal(new[] { "Pressure Transmitter PH200", "Temperature Transmitter TH300" }, devices.Select(d => d.DtmTypeInfo.Name).OrderBy(s => s));
                Assert.All(devices, d => Assert.True(((FdtNetworkTopologyNodeDtm)d).MatchingAssignedDeviceType.IsCompatible)); // the scan's identification against the DTM type's

                var scan = Scan(frame, channel, string.Empty, string.Empty, string.Empty);

                var identical = TestHost.Text("ScanResultItemStateDeviceTypeAndSerialNumberIdenticalText");
                // The gateway at 10 and the devices at 5 and 6 are all reported identical, so
                // every addition of the first scan is recognised; sorting removes any dependence
                // on result order.
                Assert.Equal(new[] { "10:" + identical, "5:" + identical, "6:" + identical }, scan.ScanResultItems.Select(i => i.Address + ":" + ((ScanResultItemState)((ScanResultItem)i).State).Text).OrderBy(s => s));
            }
        }

        [Fact]
        public void AScanListsTheOtherDevicesWhenOneDoesNotAnswer()
        {
            using (var frame = new FrameFixture(string.Format(Plant, Device("0", "123456") + Device("3", "123458", "false"))))
            {
                // No communication retries are allowed, so the silent device at 3 is given up
                // after a single attempt.
                frame.Host.CommunicationRetries = 0;

                var scan = Scan(frame, HartChannel(frame), "2", "2");

                // The scan still succeeds as a whole, and the silent device gets a result item
                // next to the one that answered.
                Assert.Equal(AsyncOperationStatus.Succeeded, scan.Status);
                Assert.Equal(new[] { "0", "3" }, scan.ScanResultItems.Select(i => i.Address));
            }
        }

        [Fact]
        public void AScanListsTheOtherDevicesWhenReadingOneFails()
        {
            // The device marked Busy is listed at 5, but reading it fails.
            using (var frame = new FrameFixture(string.Format(Plant, Device("0", "123456") + "<Device Address='5' Tag='X' Busy='true' />")))
            {
                var scan = Scan(frame, HartChannel(frame), "2", "2");

                Assert.Equal(AsyncOperationStatus.Succeeded, scan.Status);
                // The failed read at 5 still yields a result item, and the scan status stays
                // Succeeded.
                Assert.Equal(new[] { "0", "5" }, scan.ScanResultItems.Select(i => i.Address));
            }
        }

        [Fact]
        public void TheHartReaderReadsTheDevicesIdentification()
        {
            using (var frame = new FrameFixture())
            {
                // The info starts with only address 0 and the protocol details; the handler fills
                // in the identification by reading the device over the channel.
                var info = new ReadFromDeviceOnlyScanIdentificationInfo(frame.Host, "0", string.Empty, "HART", Hart);

                frame.Host.ProtocolHandlerRegistry.GetProtocolHandlerByProtocolId(Hart).UpdateScanIdentificationInfo(HartChannel(frame), info, Mock.Of<IReportError>());

                // 17 and 37 come from the plant's Ident values, and 1193046 is the device id
                // 123456 read as hex.
                Assert.Equal(new[] { "17", "37", "1193046" }, new[] { info.IdManufacturer.Value, info.IdType.Value, info.IdSerialNumber.Value });
            }
        }

        [Fact]
        public void TheProfibusReaderReadsTheDevicesIdentNumberAndIAndM()
        {
            using (var frame = new FrameFixture())
            {
                var comm = frame.Container.CreateProject("P").NetworkTopology.HostPC.AddCommDtm(frame.DeviceType("PROFIBUS USB Interface"));

                var scan = Scan(frame, comm.CommChannels.Single(), "2", "2", "2"); // nothing, nothing, add the gateway at 12

                // Each ScanResultItem12X exposes the identification info built during the scan,
                // and here the item at address 7 is picked.
                var info = scan.ScanResultItems.Cast<ScanResultItem12X>().Single(i => i.Address == "7").ScanIdentificationInfo;
                // The I&M serial number and tag are trimmed before comparing, so any padding in
                // the read values does not matter.
                Assert.Equal(new[] { "0x1534", "protocol_IM", "LP4-0816", "LT-301" }, new[] { info.IdType.Value, info.IdBusProtocol.Value, info.GetCustomIdentValue("IdImSerialNumber").Value.Trim(), info.GetCustomIdentValue("IdImTag").Value.Trim() });
                var gateway = (FdtNetworkTopologyNodeDtm)comm.CommChannels.Single().ChildDtms.Single();
                Assert.True(gateway.MatchingAssignedDeviceType.IsCompatible); // its DTM type has no device revision level, the DP device an empty one
            }
        }

        private static IFdtNetworkTopologyNodeCommChannel HartChannel(FrameFixture frame)
        {
            // Reuses the active project and its first communication DTM when the test has already
            // made them, so repeated calls in one test return the same channel.
            var project = frame.Container.ActiveProject ?? frame.Container.CreateProject("P");
            var comm = project.NetworkTopology.HostPC.CommDtms.FirstOrDefault() ?? project.NetworkTopology.HostPC.AddCommDtm(frame.DeviceType("HART Modem"));
            return comm.CommChannels.Single();
        }

        /// <summary>Scans a channel, answers the action questions with the lines, waits until the actions are done.</summary>
        private static ScanTaskItem Scan(FrameFixture frame, IFdtNetworkTopologyNodeCommChannel channel, params string[] answers)
        {
            // Answers are queued before the scan starts because the questions are asked while it
            // runs.
            frame.Answer(answers);
            var scan = (ScanTaskItem)((FdtNetworkTopologyNodeCommChannel)channel).CreateScanTask(false);
            scan.Start();
            // Waits up to two minutes for the UI host's lock to clear; a false result fails the
            // test instead of letting it read an unfinished scan.
            Assert.True(((FdtUIHost)frame.Host.FdtUserInterface).WaitWhileLocked(TimeSpan.FromMinutes(2)));
            return scan;
        }
    }
}
