/*
 * Checks that the catalog manager writes the catalog text and the update-time table to files under
 * the host folder, and that a new manager on the same host reads both back unchanged.
 */
using System;
using System.Collections.Generic;
using LANLAVAN.BRAMENO.Fdt.DefaultHost;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.DefaultHost
{
    public class FdtDtmCatalogManagerTests
    {
        [Fact]
        public void CatalogTextAndUpdateTimeTableComeBackFromTheirFiles()
        {
            using (var testHost = new TestHost())
            {
                var manager = new FdtDtmCatalogManager(testHost.Host);
                manager.SaveDtmCatalogData("<Catalog><DeviceType Name=\"PT\"/></Catalog>");
                manager.WriteUpdateTimeSpanTable(new List<UpdateTimeSpanTableItem> { new UpdateTimeSpanTableItem("Vendor.Device", "1.2", TimeSpan.FromSeconds(90)) { IsNew = true } });

                var reopened = new FdtDtmCatalogManager(testHost.Host);
                // The list already holds a stale entry, so Assert.Single below shows that reading
                // replaces the list contents rather than appending to them.
                var table = new List<UpdateTimeSpanTableItem> { new UpdateTimeSpanTableItem("stale", "2.0", TimeSpan.Zero) };
                reopened.ReadUpdateTimeSpanTable(table);

                Assert.Equal("<Catalog><DeviceType Name=\"PT\"/></Catalog>", reopened.LoadDtmCatalogData());
                var item = Assert.Single(table);
                Assert.Equal("Vendor.Device", item.DtmDeviceType);
                // The 90-second span and the IsNew flag both survive the round trip through the
                // file.
                Assert.Equal(TimeSpan.FromSeconds(90), item.UpdateTimeSpanAsTimeSpan);
                Assert.True(item.IsNew);
            }
        }
    }
}
