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
                var node = new FakeNode(host, "TT-101");
                node.AvailableReports = new ReportInfo { AvailableReports = new List<ReportItem> { new ExecutableReport { ReportId = 1, Label = "Parameters", Description = "All" } } };
                node.Reports[1] = "<Report><DocumentVariables/><Parameter>42</Parameter></Report>";
                var printProject = new PrintProject(new FakeProject(host, "P1"));
                printProject.AddPrintNode(new PrintNode(node, printProject));

                using (var formatter = new PrintProjectFormatterHtml(host, printProject))
                {
                    formatter.Start();
                    FakeFdtHost.WaitUntil(() => formatter.Status != AsyncOperationStatus.Working);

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
    }
}
