/*
 * Tests the project manager through a project named P with one DTM entry, dtm-1, whose node is a
 * Moq mock with vendor V, type D and one required protocol. The history test records three
 * identifications in turn and reads them back newest first, limited to a count. The data-set tests
 * write the DTM's instance data to a .dcdtm file, then ask the file compare agent which filters
 * that file matches, including a file cut off mid-element.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using LANLAVAN.BRAMENO.Fdt.DefaultWrapper;
using LANLAVAN.BRAMENO.Fdt.Services;
using Moq;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.DefaultHost
{
    public class FdtProjectManagerTests
    {
        /// <summary>
        /// Protocol id of the mocked type's single required protocol; the filter tests pass it back
        /// as text.
        /// </summary>
        private static readonly Guid ProtocolId = new Guid("036d1499-387b-11d4-86e1-00e0987270b9");

        [Fact]
        public void TheHistoryGivesTheNewestIdentificationsFirst()
        {
            using (var testHost = new TestHost())
            {
                IFdtNetworkTopologyNodeDtm node = CreateProjectWithDtm(testHost);

                foreach (string serial in new[] { "1", "2", "3" })
                {
                    var item = Mock.Of<IDeviceIdentificationItem>(i => i.Id == "Serial" && i.Name == "S" && i.Value == serial && i.DisplayValue == serial);
                    testHost.ProjectManager.UpdatePhysicalDeviceIdentificationSet(node, new ReadOnlyCollection<IDeviceIdentificationItem>(new[] { item }));
                    // The pause keeps the three recorded timestamps apart, so their order is well
                    // defined.
                    Thread.Sleep(20);
                }

                // Asks for at most two entries up to now; with serials 1, 2 and 3 recorded, that
                // gives 3 and then 2.
                var history = testHost.ProjectManager.GetHistoricalPhysicalDeviceIdentifications(node, DateTime.Now, 2);

                Assert.Equal(new[] { "3", "2" }, history.Cast<PhysicalDeviceIdentification>().Select(p => p.GetIdentificationItem("Serial").Value));
            }
        }

        [Fact]
        public void ADataSetFileMatchesItsDtmAndAWildcardVendorButNotAnotherDevice()
        {
            using (var testHost = new TestHost())
            {
                IFdtNetworkTopologyNodeDtm node = CreateProjectWithDtm(testHost);
                // Puts a record of three bytes into dtm-1's instance data, so the written file has
                // a data set to carry.
                testHost.ProjectManager.GetDtmTable("P")["dtm-1"].InstanceData.AddRecord("k").WriteData(new byte[] { 7, 8, 9 });
                var file = new FileInfo(Path.Combine(testHost.Folder, "dtm.dcdtm"));

                Assert.True(testHost.ProjectManager.WriteDtmDataSetToFile(node, file));

                var agent = new FcDtmFileCompareServiceAgent();
                // The type holds the protocol as a Guid whose text is lower case, while the filter
                // passes it upper-cased, so a match shows that protocol ids compare without regard
                // to case.
                Assert.True(agent.FileMatchesDtm(Filter("V", "D", ProtocolId.ToString().ToUpperInvariant()), file.FullName));
                // A vendor of * with no required protocol still matches on the device type alone.
                Assert.True(agent.FileMatchesDtm(Filter("*", "D", null), file.FullName));
                Assert.False(agent.FileMatchesDtm(Filter("V", "D2", null), file.FullName));
                // An empty Guid as the required protocol fails, even though the vendor and device
                // type match.
                Assert.False(agent.FileMatchesDtm(Filter("V", "D", Guid.Empty.ToString()), file.FullName));
            }
        }

        [Fact]
        public void AMalformedFileMatchesNoDtm()
        {
            using (var testHost = new TestHost())
            {
                string file = Path.Combine(testHost.Folder, "broken.dcdtm");
                // The XML stops inside an element, so even a filter of * and * must not match.
                File.WriteAllText(file, "<FcDtmInformation Vendor=\"V\" DeviceType=\"D\"><RequiredProtocol");

                Assert.False(new FcDtmFileCompareServiceAgent().FileMatchesDtm(Filter("*", "*", null), file));
            }
        }

        private static FcDtmFilterParameter Filter(string vendor, string deviceType, string protocolId)
        {
            var filter = new FcDtmFilterParameter { VendorName = vendor, DeviceTypeName = deviceType };
            if (protocolId != null)
            {
                filter.AddRequiredProtocol(protocolId, "P");
            }

            return filter;
        }

        /// <summary>
        /// Creates the project data and the DTM table entry that the manager looks up by project
        /// name and DtmId; the mock node ties to them through ProjectName P and DtmId dtm-1.
        /// </summary>
        private static IFdtNetworkTopologyNodeDtm CreateProjectWithDtm(TestHost testHost)
        {
            testHost.ProjectManager.CreateProjectData("P", null);
            testHost.ProjectManager.GetDtmTable("P").Add("dtm-1");

            var typeInfo = Mock.Of<IDtmTypeInfoProvider>(t => t.Vendor == "V" && t.Name == "D"
                && t.RequiredProtocols == new System.Collections.ObjectModel.ReadOnlyCollection<global::Fdt.BusCategory>(new[] { new global::Fdt.BusCategory { ProtocolName = "P", ProtocolId = ProtocolId } }));
            var project = Mock.Of<IFdtProject>(p => p.ProjectName == "P");
            return Mock.Of<IFdtNetworkTopologyNodeDtm>(n => n.DtmId == "dtm-1" && n.FdtProject == project && n.DtmTypeInfo == typeInfo);
        }
    }
}
