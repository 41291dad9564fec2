/*
 * Checks that updating the DTM catalog from a small plant lists both of its DTM types and counts
 * them against the DTMs registered on the machine. A repeated update is expected to give the same
 * counts again.
 */
using System.Linq;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.Start
{
    /// <summary>Updating and browsing the DTM catalog.</summary>
    [Collection("Frame")]
    public class CatalogTests
    {
        private const string Plant =
            "<Plant>" +
            "<DtmType Id='7c1a0001-5e1f-4a51-9c11-000000000001' Name='HART Modem' Vendor='V' Fdt='1.2' Category='Communication' ProgId='V.HartModem.1'>" +
            "<Supports Protocol='036D1498-387B-11D4-86E1-00E0987270B9' Name='HART' /></DtmType>" +
            "<DtmType Id='7c1a0006-5e1f-4a51-9c11-000000000006' Name='TH300' Vendor='V' Fdt='2.0' Category='Device' ProgId='V.TH300'>" +
            "<Requires Protocol='036D1498-387B-11D4-86E1-00E0987270B9' Name='HART' /></DtmType>" +
            "</Plant>";

        [Fact]
        public void UpdateListsThePlantsDtmTypesAndCountsThemAgainstTheMachinesRegistrations()
        {
            // Passing updateCatalog false keeps the fixture from updating the catalog itself, so
            // the first call here is the first update.
            using (var frame = new FrameFixture(Plant, updateCatalog: false))
            {
                // The returned object holds the installed, removed and error counts of this
                // update.
                var first = frame.UpdateCatalog();
                Assert.Equal(new[] { "HART Modem", "TH300" }, frame.Container.ActiveDtmCatalog.DtmDeviceTypes.Select(t => t.Name).OrderBy(n => n));

                // No DTM is registered on this machine (COM registry, FDT 2 manifests): both count as removed, none as new.
                Assert.Equal(new[] { 0, 2 }, new[] { first.Installed, first.Removed });
                var second = frame.UpdateCatalog();
                // A second update again reports both types as removed, none installed and no
                // errors, so the counts do not pile up across updates.
                Assert.Equal(new[] { 0, 2, 0 }, new[] { second.Installed, second.Removed, second.Error });
            }
        }
    }
}
