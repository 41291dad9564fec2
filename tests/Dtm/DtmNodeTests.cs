/*
 * Four xUnit tests drive a PH200 device DTM, placed under a HART modem in a fresh project, through
 * the commands its node lists. The tests cover opening the DTM and running one of its functions,
 * uploading and downloading parameters, saving and restoring a data set, and the history of
 * identifications read on going online. AddDevice builds the project and node. Command refreshes
 * the node's commands and searches them with their children. Finished turns an asynchronous upload
 * or download into its reported result. The class belongs to the "Frame" collection, so these
 * tests never run in parallel with others that swap the console or start a container.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using LANLAVAN.BRAMENO.Fdt.DefaultWrapper;
using LANLAVAN.BRAMENO.Fdt.EventArguments;
using LANLAVAN.BRAMENO.UI;
using Moq;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.Dtm
{
    /// <summary>A device DTM's own commands from its node, on the runtime stand-in's plant.</summary>
    [Collection("Frame")]
    public class DtmNodeTests
    {
        [Fact]
        public void OpenedDtmListsItsFunctionsAsCommandsAndOneOpensAWindow()
        {
            using (var frame = new FrameFixture())
            {
                var device = AddDevice(frame, "0");
                // Opening the DTM comes first, so the refreshed command list then holds its
                // functions under numeric ids.
                Assert.True(Command(device, "OpenDtm").Execute().Success);

                var output = new StringWriter();
                var consoleOut = Console.Out;
                // The function writes its window to the console; capturing Console.Out lets the
                // test see it, and the finally restores the real writer for later tests.
                Console.SetOut(output);
                try
                {
                    Assert.True(Command(device, "2").Execute().Success);
                }
                finally
                {
                    Console.SetOut(consoleOut);
                }

                Assert.Contains("Diagnosis (function 2)", output.ToString());
            }
        }

        [Fact]
        public void UploadReadsTheDeviceDownloadWritesItAndNoDeviceFails()
        {
            using (var frame = new FrameFixture())
            {
                var device = AddDevice(frame, "0");
                // Upload and download need the device online; ToggleOnline flips the state, so one
                // call from offline goes online.
                Command(device, "ToggleOnline").Execute();
                Assert.True(device.IsOnline);

                Assert.True(Finished(device, () => device.Upload()));
                Assert.Contains("Name=\"UpperRange\" Value=\"16\"", device.DtmParametersString);

                device.DtmParametersString = "<DtmData><Parameter Name=\"UpperRange\" Value=\"25\" /></DtmData>";
                Assert.True(Finished(device, () => device.Download()));
                // Overwriting the local string before uploading means the 25 checked next can only
                // come back from the device, not from what download left behind.
                device.DtmParametersString = "<DtmData><Parameter Name=\"UpperRange\" Value=\"1\" /></DtmData>";
                Assert.True(Finished(device, () => device.Upload()));
                Assert.Contains("Name=\"UpperRange\" Value=\"25\"", device.DtmParametersString);

                Command(device, "ToggleOnline").Execute();
                Assert.False(device.IsOnline);
                // With the device offline and at address 9, executing Upload must report failure
                // rather than throw.
                device.BusAddress = "9";
                Assert.False(Command(device, "Upload").Execute().Success);
            }
        }

        [Fact]
        public void RestoreBringsBackTheSavedDataSet()
        {
            using (var frame = new FrameFixture())
            {
                // Any yes/no confirmation raised through the mocked UI is answered Yes, so it
                // never blocks.
                frame.UserInterface.Setup(u => u.DisplayMessage(It.IsAny<string>(), It.IsAny<string>(), MessageButton.YesNo, It.IsAny<MessageType>(), It.IsAny<DefaultMessageButton>()))
                    .Returns(ResultMessage.Yes);
                var device = AddDevice(frame, "0");
                device.Tag = "SAVED";
                // These queue the console lines the text-mode UI reads for the Save questions;
                // Answer replaces any lines still unread.
                frame.Answer("n", string.Empty);
                Assert.True(Command(device, "Save").Execute().Success);

                device.Tag = "CHANGED";
                frame.Answer("1", "n");
                Assert.True(Command(device, "Restore").Execute().Success);

                // The tag is read from the active project's single device rather than from the
                // local node, so the check holds whatever node the restore leaves in the topology.
                Assert.Equal("SAVED", frame.Container.ActiveProject.NetworkTopology.DeviceDtms.Single().Tag);
                Assert.Contains("P1", frame.Host.FdtProjectManager.AvailableProjects);
            }
        }

        [Fact]
        public void GoingOnlineTwiceGivesAHistoryOfTwoNewestFirstAndAnotherTypeDoesNotMatch()
        {
            using (var frame = new FrameFixture())
            {
                var device = AddDevice(frame, "0");
                // Each pass goes online, then offline, so two passes give two online sessions and
                // two recorded identifications.
                for (var i = 0; i < 2; i++)
                {
                    Command(device, "ToggleOnline").Execute();
                    Command(device, "ToggleOnline").Execute();
                }

                var history = device.GetHistoricalPhysicalDeviceIdentifications(DateTime.Now, 10);
                Assert.Equal(2, history.Count);
                // Index 0 must hold the later AcquiredDate, which checks the newest-first order.
                Assert.True(((PhysicalDeviceIdentification)history[0]).AcquiredDate > ((PhysicalDeviceIdentification)history[1]).AcquiredDate);
                Assert.Equal("1193046", history[0].GetIdentificationItem("IdSerialNumber").Value);
                Assert.True(device.MatchingAssignedDeviceType.IsCompatible);

                var channel = frame.Container.ActiveProject.NetworkTopology.CommDtms.Single().CommChannels.Single();
                // A second device on the same channel at another address reads a different serial
                // when it goes online.
                var other = (FdtNetworkTopologyNodeDtm)channel.AddDtm(frame.DeviceType("Pressure Transmitter PH200"));
                other.BusAddress = "1";
                Command(other, "ToggleOnline").Execute();
                Assert.Equal("4660", other.CurrentPhysicalDeviceIdentification.GetIdentificationItem("IdSerialNumber").Value);
                Assert.False(other.MatchingAssignedDeviceType.IsCompatible);
            }
        }

        /// <summary>Adds a HART modem with a PH200 device DTM at an address to a new project.</summary>
        private static FdtNetworkTopologyNodeDtm AddDevice(FrameFixture frame, string address)
        {
            // Each call creates a project named "P1", adds a modem to its host PC and takes the
            // modem's single channel.
            var channel = frame.Container.CreateProject("P1").NetworkTopology.HostPC.AddCommDtm(frame.DeviceType("HART Modem")).CommChannels.Single();
            var device = (FdtNetworkTopologyNodeDtm)channel.AddDtm(frame.DeviceType("Pressure Transmitter PH200"));
            device.BusAddress = address;
            return device;
        }

        /// <summary>Finds a node's command by its id up to the first underscore, as the frame's <c>do</c> does.</summary>
        private static ICommandItem Command(FdtNetworkTopologyNodeDtm node, string shortId)
        {
            // Refreshing first makes the list reflect the current state, such as the functions
            // added after OpenDtm.
            node.UpdateCommandProvider();
            // For example, an id "OpenDtm_5" splits to "OpenDtm" and matches. First throws if no
            // command matches.
            return All(node.Commands).First(c => c.Id.Split('_')[0] == shortId);
        }

        private static IEnumerable<ICommandItem> All(IEnumerable<ICommandItem> commands)
        {
            // The walk is depth-first, with each command before its children, so the first match
            // wins at any depth.
            return commands.SelectMany(c => new[] { c }.Concat(All(c.ChildCommands)));
        }

        /// <summary>Starts an upload or download and returns the result its finished event reports.</summary>
        private static bool Finished(FdtNetworkTopologyNodeDtm device, Func<bool> start)
        {
            var success = false;
            using (var finished = new ManualResetEvent(false))
            {
                // One helper serves both directions, so both finished events are handled and each
                // records its success before signalling.
                EventHandler<DtmUploadFinishedEventArgs> uploaded = (sender, e) => { success = e.Success; finished.Set(); };
                EventHandler<DtmDownloadFinishedEventArgs> downloaded = (sender, e) => { success = e.Success; finished.Set(); };
                device.DtmUploadFinished += uploaded;
                device.DtmDownloadFinished += downloaded;
                try
                {
                    Assert.True(start());
                    // If no finished event arrives within ten seconds, the assertion fails instead
                    // of hanging the test.
                    Assert.True(finished.WaitOne(TimeSpan.FromSeconds(10)));
                }
                finally
                {
                    // Unsubscribing in finally keeps a late event from touching a disposed wait
                    // handle.
                    device.DtmUploadFinished -= uploaded;
                    device.DtmDownloadFinished -= downloaded;
                }
            }

            return success;
        }
    }
}
