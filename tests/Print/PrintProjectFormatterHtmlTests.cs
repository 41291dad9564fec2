using System.Collections.Generic;
using System.IO;
using global::Fdt.Dtm.Reporting;
using LANLAVAN.BRAMENO.EventArguments;
using LANLAVAN.BRAMENO.Fdt.Print;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.Print
{
    public class PrintProjectFormatterHtmlTests
    {
        [Fact]
        public void PrintTurnsTheNodeAndItsReportsIntoHtmlThroughTheTemplates()
        {
            using (var host = new FakeFdtHost())
            {
                var printProject = CreatePrintProject(host);
                using (var formatter = Start(host, printProject))
                {
                    FakeFdtHost.WaitUntil(() => host.PrintOutputs.Count > 0);

                    Assert.Equal(AsyncOperationStatus.Success, formatter.Status);
                    string html = Assert.Single(host.PrintOutputs);
                    Assert.StartsWith("<html>", html);
                    Assert.Contains("<h1>P1</h1>", html);
                    Assert.Contains("<h2>TT-101</h2>", html);
                    Assert.Contains("<td>" + Properties.Resources.Offline + "</td>", html);
                    Assert.Contains(">Parameters All</DIV><table><tr><td>Parameter</td><td>42</td></tr></table>", html);
                    Assert.EndsWith("</html>" + System.Environment.NewLine, html);
                    Assert.Empty(printProject.PrintPath.GetDirectories());
                }
            }
        }

        [Fact]
        public void CancelInTheReportChoiceEndsThePrintWithoutOutput()
        {
            using (var host = new FakeFdtHost { Answer = LANLAVAN.BRAMENO.UI.ResultMessage.Cancel })
            using (var formatter = Start(host, CreatePrintProject(host)))
            {
                FakeFdtHost.WaitUntil(() => formatter.Status != AsyncOperationStatus.Working);
                Assert.True(formatter.ProgressItem.IsCanceled);
                Assert.Equal(string.Empty, formatter.Output);
                Assert.Empty(host.PrintOutputs);
            }
        }

        private static PrintProject CreatePrintProject(FakeFdtHost host)
        {
            var node = new FakeNode(host.Host, "TT-101");
            node.AvailableReports = new ReportInfo { AvailableReports = new List<ReportItem> { new ExecutableReport { ReportId = 1, Label = "Parameters", Description = "All" } } };
            node.Reports[1] = "<Report><DocumentVariables/><Parameter>42</Parameter></Report>";
            var printProject = new PrintProject(new FakeProject(host.Host, "P1").Project);
            printProject.AddPrintNode(new PrintNode(node.Node, printProject));
            return printProject;
        }

        private static PrintProjectFormatterHtml Start(FakeFdtHost host, PrintProject printProject)
        {
            var formatter = new PrintProjectFormatterHtml(host.Host, printProject);
            formatter.Start();
            return formatter;
        }
    }
}
