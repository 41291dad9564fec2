/*
 * Runs printing and document upload against a started container from the frame fixture, on a
 * device node under a HART Modem's channel in project P1. Printing asks through the text-mode
 * interface which reports to print, so each test feeds its answer first: an empty line prints and
 * a dash cancels. The print test captures console output to learn when the HTML file has been
 * written, then checks its structure. Upload hands the formatter to a mocked callback whose result
 * and progress the formatter must carry.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using LANLAVAN.BRAMENO.EventArguments;
using LANLAVAN.BRAMENO.Fdt.DefaultWrapper;
using LANLAVAN.BRAMENO.Fdt.Print;
using LANLAVAN.BRAMENO.Fdt.UI.Wpf;
using LANLAVAN.BRAMENO.Helpers;
using Moq;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.Print
{
    /// <summary>Printing a DTM node and uploading its document.</summary>
    [Collection("Frame")]
    public class PrintTests
    {
        [Fact]
        public void PrintGivesOneHtmlDocumentWithTheNodeHeaderAndBothReportsInOrder()
        {
            using (var frame = new FrameFixture())
            {
                var device = AddDevice(frame);
                var console = Console.Out;
                var printed = new StringWriter();
                // Output goes to a folder inside the fixture's temp folder, so the print test can
                // find its single file and the cancel test can see that the folder was never made.
                FdtUIHost.OutputDirectory = Path.Combine(frame.Folder, "Output");
                // The output is written while the test polls it, so the capture goes through a
                // synchronized writer.
                Console.SetOut(TextWriter.Synchronized(printed));
                try
                {
                    // An empty line answers the report question; both reports then appear in the
                    // file below.
                    frame.Answer(string.Empty);
                    using (device.Print())
                    {
                        Assert.True(SpinWait.SpinUntil(() => printed.ToString().Contains("Print output written to"), TimeSpan.FromSeconds(30)));
                    }
                }
                finally
                {
                    Console.SetOut(console);
                }

                var html = File.ReadAllText(Directory.GetFiles(FdtUIHost.OutputDirectory).Single());
                Assert.StartsWith("<html>", html);
                var header = html.IndexOf("<h2>" + device.Tag + "</h2>", StringComparison.Ordinal);
                var dataReport = html.IndexOf(">Device data Tag, address and parameters of Pressure Transmitter PH200</DIV>", StringComparison.Ordinal);
                var typeReport = html.IndexOf(">Device type Vendor, version and identification of Pressure Transmitter PH200</DIV>", StringComparison.Ordinal);
                var manufacturer = html.IndexOf("<td>Identification ManufacturerId</td><td>17</td>", StringComparison.Ordinal);
                // The positions must rise in order: node header, data report, type report, then
                // the manufacturer id row. The whole html is passed as the failure message.
                Assert.True(header > 0 && header < dataReport && dataReport < typeReport && typeReport < manufacturer, html);
                Assert.EndsWith("</html>" + Environment.NewLine, html);
            }
        }

        [Fact]
        public void CancelInTheReportChoiceEndsThePrintCanceledWithoutOutput()
        {
            using (var frame = new FrameFixture())
            {
                var device = AddDevice(frame);
                FdtUIHost.OutputDirectory = Path.Combine(frame.Folder, "Output");
                // A dash answers the report choice with cancel.
                frame.Answer("-");
                using (var formatter = device.Print())
                {
                    // The wait ends when the formatter leaves Working; cancel must leave it
                    // Canceled with empty output and no output folder created.
                    Assert.True(SpinWait.SpinUntil(() => formatter.Status != AsyncOperationStatus.Working, TimeSpan.FromSeconds(30)));
                    Assert.Equal(AsyncOperationStatus.Canceled, formatter.Status);
                    Assert.Equal(string.Empty, formatter.Output);
                    Assert.False(Directory.Exists(FdtUIHost.OutputDirectory));
                }
            }
        }

        [Fact]
        public void UploadDocumentGivesTheCallbacksResultAndItsProgressReachesTheProgressItem()
        {
            using (var frame = new FrameFixture())
            {
                var device = AddDevice(frame);
                var text = new TranslatableString("Uploading the document");
                var fdt = new Mock<IOemCallbackFdt>();
                // The mocked upload reports progress 50 with its own text, then returns a small
                // report naming the tag of the single printed node.
                fdt.Setup(f => f.UploadDeviceReport(It.IsAny<IPrintProjectFormatter>())).Returns((IPrintProjectFormatter formatter) =>
                {
                    var upload = (PrintProjectFormatterUpload)formatter;
                    upload.ReportProgress(text, 50);
                    return "<Report Tag=\"" + upload.PrintProject.PrintNodes.Single().Node.Tag + "\"/>";
                });
                // The host's OemCallback is replaced by the mock, so UploadDocument reaches the
                // setup above.
                frame.Host.OemCallback = Mock.Of<IOemCallback>(c => c.Fdt == fdt.Object);

                using (var formatter = (PrintProjectFormatterUpload)device.UploadDocument())
                {
                    // The wait here is on leaving Started, unlike the print formatter's Working.
                    Assert.True(SpinWait.SpinUntil(() => formatter.Status != AsyncOperationStatus.Started, TimeSpan.FromSeconds(30)));
                    Assert.Equal(AsyncOperationStatus.CompletedSuccessfully, formatter.Status);
                    Assert.Equal("<Report Tag=\"" + device.Tag + "\"/>", formatter.Output);
                    // The text the callback reported must show on the formatter's progress item.
                    Assert.Equal(text.ToString(), formatter.ProgressItem.Text);
                }
            }
        }

        /// <summary>
        /// Adds a HART Modem comm DTM to the Host PC, then the pressure transmitter on its single
        /// channel; both names must be in the catalog the fixture updated.
        /// </summary>
        private static FdtNetworkTopologyNodeDtm AddDevice(FrameFixture frame)
        {
            var topology = frame.Container.CreateProject("P1").NetworkTopology;
            var channel = topology.HostPC.AddCommDtm(frame.DeviceType("HART Modem")).CommChannels.Single();
            return (FdtNetworkTopologyNodeDtm)channel.AddDtm(frame.DeviceType("Pressure Transmitter PH200"));
        }
    }
}
