/*
 * Exercises the project lifecycle through the container. A project holding a modem and one device
 * is saved, closed, reopened with its names intact, and then deleted. Closing an unsaved project
 * asks whether to save, and the test checks that Cancel and No lead to different outcomes.
 */
using System.Linq;
using LANLAVAN.BRAMENO.Fdt.DefaultWrapper;
using LANLAVAN.BRAMENO.UI;
using Moq;
using OEMFDTContainer.Runtime;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.Start
{
    /// <summary>Projects are stored, opened again and deleted.</summary>
    [Collection("Frame")]
    public class ProjectTests
    {
        [Fact]
        public void SavedProjectOpensWithItsDtmsAndDeletingItRemovesIt()
        {
            using (var frame = new FrameFixture())
            {
                var topology = frame.Container.CreateProject("P1").NetworkTopology;
                var modem = topology.HostPC.AddCommDtm(frame.DeviceType("HART Modem"));
                modem.CommChannels.Single().AddDtm(frame.DeviceType("Pressure Transmitter PH200"));
                // Save must come before closing, otherwise the reopen below would have nothing
                // stored to read.
                frame.Container.ActiveProject.Save();
                frame.Container.CloseProject();

                topology = frame.Container.OpenProject("P1", DataAccessModeEnum.ReadWrite).NetworkTopology;
                // Reopened DTMs carry generated names: the type name with a running number,
                // followed by the type in brackets.
                Assert.Equal("HART Modem 1 (HART Modem)", topology.CommDtms.Single().Name);
                Assert.Equal("Pressure Transmitter PH200 1 (Pressure Transmitter PH200)", topology.CommDtms.Single().CommChannels.Single().ChildDtms.Single().Name);

                // Deleting removes the project from the list of available projects.
                frame.Container.DeleteProject("P1");
                Assert.DoesNotContain("P1", frame.Host.FdtProjectManager.AvailableProjects);
                // After the deletion the name is free again, so a new P1 can be created.
                frame.Container.CreateProject("P1");
            }
        }

        [Fact]
        public void CancelWhenAskedToSaveKeepsTheProjectOpenAndNoClosesItUnsaved()
        {
            using (var frame = new FrameFixture())
            {
                var project = frame.Container.CreateProject("P1");
                project.NetworkTopology.HostPC.AddCommDtm(frame.DeviceType("HART Modem"));
                // The local is captured by the mock's callback, so changing it later changes the
                // next answer to the save question.
                var answer = ResultMessage.Cancel;
                frame.UserInterface.Setup(u => u.DisplayMessage(It.IsAny<string>(), It.IsAny<string>(), MessageButton.YesNoCancel, MessageType.Question)).Returns(() => answer);

                // Cancel stops the close: false is returned, and the same project stays active and
                // open.
                Assert.False(frame.Container.CloseProject());
                Assert.Same(project, frame.Container.ActiveProject);
                Assert.False(project.IsClosed);

                answer = ResultMessage.No;
                // No closes the project without saving, so a project that was never saved is not
                // among the stored projects.
                Assert.True(frame.Container.CloseProject());
                Assert.DoesNotContain("P1", frame.Host.FdtProjectManager.AvailableProjects);
            }
        }
    }
}
