/*
 * Checks that starting the frame writes its configuration file and gives the runtime a context. It
 * also checks that stopping the frame removes the context and writes changed settings back to that
 * file.
 */
using System.IO;
using LANLAVAN.BRAMENO.Fdt.DefaultContext;
using LANLAVAN.BRAMENO.Fdt.DefaultHost;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.Start
{
    /// <summary>Starting and stopping the frame.</summary>
    [Collection("Frame")]
    public class StartTests
    {
        [Fact]
        public void StartCreatesTheConfigurationAndHandsTheContextToTheRuntimeStopSavesIt()
        {
            using (var frame = new FrameFixture(updateCatalog: false))
            {
                // The configuration file lies below the fixture's folder, in Frame/FDT.
                var file = Path.Combine(frame.Folder, "Frame", "FDT", "fdtContainer.config");
                Assert.True(File.Exists(file));
                Assert.IsType<FdtContainerContext>(frame.Container.RuntimeFrame.Context);

                ((FdtContainerConfiguration)frame.Host.RuntimeFrameConfiguration).RunningDtmLimit = 7;
                frame.Container.Stop();

                Assert.Null(frame.Container.RuntimeFrame.Context);
                // The value set before Stop shows up under the key RunningDTMLimit, so Stop wrote
                // the configuration back to the file.
                Assert.Contains("key=\"RunningDTMLimit\" value=\"7\"", File.ReadAllText(file));
            }
        }
    }
}
