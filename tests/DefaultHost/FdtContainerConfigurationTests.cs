/*
 * Exercises the container configuration file kept in the host's folder. A first open writes the
 * default file and the schema folder and yields the default values. A changed value survives save,
 * close and reopen. A too small timeout or an unknown threading model is refused with an
 * FdtException, and the file on disk keeps exactly the same text.
 */
using System.IO;
using LANLAVAN.BRAMENO.Fdt.DefaultHost;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.DefaultHost
{
    public class FdtContainerConfigurationTests
    {
        [Fact]
        public void AFreshConfigurationFolderGetsTheDefaultFileAndTheSchemas()
        {
            using (var testHost = new TestHost())
            {
                var configuration = new FdtContainerConfiguration(testHost.Host);

                // 30000 is the shutdown timeout read from the freshly written default file.
                Assert.Equal(30000, configuration.DtmShutdownTimeout);

                Assert.True(File.Exists(Path.Combine(testHost.FdtFolder, "fdtContainer.config")));
                string schemas = Path.Combine(testHost.FdtFolder, "FDT XML Schemas");
                Assert.True(Directory.Exists(schemas));
                Assert.Equal(schemas, configuration.FdtXmlSchemas);
                Assert.Equal(Path.Combine(testHost.FdtFolder, "BulkData"), configuration.RootPath);
                Assert.True(configuration.UseFixRootPath);
                Assert.Equal("sharedThread", configuration.DtmThreadingModel);
            }
        }

        [Fact]
        public void AChangedTimeoutSurvivesSaveAndReopen()
        {
            using (var testHost = new TestHost())
            {
                var configuration = new FdtContainerConfiguration(testHost.Host);
                configuration.DtmShutdownTimeout = 5000;
                configuration.Save();
                configuration.Close();
                // An empty file named after the configuration plus .keep is laid down before
                // reopening; the reopened object must still read the saved 5000.
                File.WriteAllText(Path.Combine(testHost.FdtFolder, "fdtContainer.config.keep"), string.Empty);

                var reopened = new FdtContainerConfiguration(testHost.Host);

                Assert.Equal(5000, reopened.DtmShutdownTimeout);
            }
        }

        [Fact]
        public void ATimeoutUnderTheMinimumOrAnUnknownThreadingModelIsRefusedAndTheFileIsUnchanged()
        {
            using (var testHost = new TestHost())
            {
                var configuration = new FdtContainerConfiguration(testHost.Host);
                configuration.Open();
                string file = Path.Combine(testHost.FdtFolder, "fdtContainer.config");
                string before = File.ReadAllText(file);

                // 1999 is refused as under the minimum. The threading model check goes by exact
                // case: "sharedThread" is the default, but "SharedThread" is refused.
                Assert.Throws<FdtException>(() => configuration.DtmShutdownTimeout = 1999);
                Assert.Throws<FdtException>(() => configuration.DtmThreadingModel = "SharedThread");
                configuration.Close();

                // Equal text before and after shows that a refused set writes nothing; a fresh
                // configuration object confirms the stored timeout is still 30000.
                Assert.Equal(before, File.ReadAllText(file));
                Assert.Equal(30000, new FdtContainerConfiguration(testHost.Host).DtmShutdownTimeout);
            }
        }
    }
}
