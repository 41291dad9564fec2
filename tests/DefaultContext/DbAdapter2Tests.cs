/*
 * Tests DbAdapter2 over a TestHost. The first test fills a new project record with a DTM row, its
 * engineering and instance data, and a topology node with custom attributes. It saves and closes
 * the project through the project manager, reopens it and compares every value, then checks id
 * continuation and deletion. The second test checks that opening a missing project throws
 * FdtException with the resource text.
 */
using System.Linq;
using LANLAVAN.BRAMENO.Fdt.DefaultContext;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Callbacks;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.DefaultContext
{
    public class DbAdapter2Tests
    {
        [Fact]
        public void ProjectDataSurviveSaveCloseAndOpenAndDeleteRemovesTheProject()
        {
            using (var testHost = new TestHost())
            {
                var adapter = new DbAdapter2(testHost.Host);
                var user = new UserInformation();
                IProjectRecord2 record = adapter.CreateNewProjectRecord("P1", user);
                IDTMRecord2 dtm = record.DTMTable.Add("dtm-1");
                dtm.SaveEngineeringData(new byte[] { 1, 2, 3 });
                dtm.InstanceData.FormatId = new System.Guid("0f1e2d3c-4b5a-6978-8796-a5b4c3d2e1f0");
                dtm.InstanceData.AddRecord("k").WriteData(new byte[] { 4, 5 });
                record.TopologyTable.Add("n1").SaveCustomAttributes("<a/>");

                testHost.ProjectManager.SaveProjectData("P1");
                testHost.ProjectManager.CloseProjectData("P1", false);
                // Reopened after the close, so the record must be a new object loaded from the
                // saved data, not the one created above.
                IProjectRecord2 reopened = adapter.GetProjectRecord("P1", user, DataAccessModeEnum.ReadWrite, out UserInformation[] competitors);

                Assert.NotSame(record, reopened);
                Assert.Equal(record.ProjectID, reopened.ProjectID);
                IDTMRecord2 dtmAgain = reopened.DTMTable["dtm-1"];
                Assert.Equal(new byte[] { 1, 2, 3 }, dtmAgain.LoadEngineeringData());
                Assert.Equal(new System.Guid("0f1e2d3c-4b5a-6978-8796-a5b4c3d2e1f0"), dtmAgain.InstanceData.FormatId);
                Assert.Equal(new byte[] { 4, 5 }, dtmAgain.InstanceData["k"].ReadData());
                Assert.Equal("<a/>", reopened.TopologyTable["n1"].LoadCustomAttributes());

                // Ids go on after the loaded rows: a new DTM and its instance data do not clash.
                Assert.Equal("dtm-2", reopened.DTMTable.Add("dtm-2").DTMID);
                // The saved project is listed until DeleteProjectRecord removes it.
                Assert.Contains("P1", testHost.ProjectManager.AvailableProjects);

                adapter.DeleteProjectRecord("P1");
                Assert.DoesNotContain("P1", testHost.ProjectManager.AvailableProjects);
            }
        }

        [Fact]
        public void OpeningAMissingProjectFailsWithTheProjectsMessage()
        {
            using (var testHost = new TestHost())
            {
                var adapter = new DbAdapter2(testHost.Host);

                // A null user is passed; the missing project is reported as the failure.
                var exception = Assert.Throws<FdtException>(() => adapter.GetProjectRecord("missing", null, DataAccessModeEnum.ReadWrite, out UserInformation[] competitors));

                // TestHost.Text gives the resource text of a key, so the message is compared with
                // what the adapter is expected to use.
                Assert.Equal(TestHost.Text("ProjectDoesNotExist"), exception.Message);
            }
        }
    }
}
