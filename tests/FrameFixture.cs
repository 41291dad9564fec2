using System;
using System.IO;
using System.Threading;
using LANLAVAN.BRAMENO.Fdt.DefaultHost;
using LANLAVAN.BRAMENO.Fdt.DefaultWrapper;
using LANLAVAN.BRAMENO.UI;
using Moq;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests
{
    /// <summary>
    /// An FdtContainer started as the frame starts it, on the runtime stand-in: the manufacturer is a
    /// temp folder (so the configuration folder lies in it), the plant file is the given one (the
    /// stand-in's default one when null), the catalog is updated. The application's user interface is
    /// a Moq IUIHost whose waits wait; questions of the text-mode FdtUIHost are answered from
    /// Console.In (see <see cref="Answer"/>).
    /// </summary>
    internal sealed class FrameFixture : IDisposable
    {
        private readonly TextReader consoleIn = Console.In;

        public FrameFixture(string plantXml = null)
        {
            this.Folder = Path.Combine(Path.GetTempPath(), "fdt-frame-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.Folder);
            var busy = new Mock<IBusyIndicator>();
            busy.SetupProperty(b => b.ProgressItem);
            this.UserInterface = new Mock<IUIHost>();
            this.UserInterface.Setup(u => u.CreateBusyIndicator()).Returns(busy.Object);
            this.UserInterface.Setup(u => u.WaitWhileTrueAndDoEvents(It.IsAny<Func<bool>>(), It.IsAny<TimeSpan>()))
                .Returns((Func<bool> condition, TimeSpan timeout) => SpinWait.SpinUntil(() => !condition(), timeout));
            this.UserInterface.Setup(u => u.WaitForEventAndDoEvents(It.IsAny<WaitHandle>(), It.IsAny<TimeSpan>()))
                .Returns((WaitHandle handle, TimeSpan timeout) => handle.WaitOne(timeout));

            this.Container = new FdtContainer();
            this.Container.Host.ApplicationName = "Frame";
            this.Container.Host.Manufacturer = this.Folder;
            this.Container.Host.UserInterface = this.UserInterface.Object;
            if (plantXml != null)
            {
                var plantFile = Path.Combine(this.Folder, "plant.xml");
                File.WriteAllText(plantFile, plantXml);
                this.Container.Host.SetCommandLineValue(FdtContainer.PlantCommandLineKey, plantFile);
            }

            this.Container.Start();
            ((DtmCatalog)this.Container.ActiveDtmCatalog).SyncUpdate();
        }

        public string Folder { get; }

        public FdtContainer Container { get; }

        public FdtContainerHost Host => (FdtContainerHost)this.Container.Host;

        public Mock<IUIHost> UserInterface { get; }

        /// <summary>Gets the catalog's device type of a name.</summary>
        public IDtmDeviceTypeInfo DeviceType(string name)
        {
            foreach (var deviceType in this.Container.ActiveDtmCatalog.DtmDeviceTypes)
            {
                if (deviceType.Name == name)
                {
                    return deviceType;
                }
            }

            throw new ArgumentException("no device type " + name);
        }

        /// <summary>Answers the next questions of the text-mode user interface with these lines.</summary>
        public void Answer(params string[] lines)
        {
            Console.SetIn(new StringReader(string.Join(Environment.NewLine, lines) + Environment.NewLine));
        }

        public void Dispose()
        {
            Console.SetIn(this.consoleIn);
            this.Container.Dispose();
            try
            {
                Directory.Delete(this.Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>Tests through a started FdtContainer share the console: they do not run in parallel.</summary>
    [CollectionDefinition("Frame", DisableParallelization = true)]
    public class FrameCollection
    {
    }
}
