/*
 * Checks that EnvironmentGui.ShowDialog turns the DTM's escaped "\n" into Environment.NewLine. It
 * maps the DTMDialog button, type and default-button values to the user interface's, and maps the
 * user interface's result back.
 */
using System;
using LANLAVAN.BRAMENO.Fdt.DefaultContext;
using LANLAVAN.BRAMENO.UI;
using Moq;
using OEMFDTContainer.Runtime.Callbacks;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.DefaultContext
{
    public class EnvironmentGuiTests
    {
        [Fact]
        public void ShowDialogHandsTheTextWithItsLineBreaksAndTheMappedButtonsToTheUserInterface()
        {
            using (var testHost = new TestHost())
            {
                // The setup returns Cancel only for these exact arguments: the converted text and
                // the mapped enum values.
                testHost.UserInterface
                    .Setup(u => u.DisplayMessage("a" + System.Environment.NewLine + "b", "c", MessageButton.OkCancel, MessageType.Error, DefaultMessageButton.Cancel))
                    .Returns(ResultMessage.Cancel);

                DTMDialog.ResultMessageEnum result = new EnvironmentGui(testHost.Host).ShowDialog(
                    "dtm", "a\\nb", "c", DTMDialog.MessageButtonsEnum.OKCancel, DTMDialog.MessageTypeEnum.Error, DTMDialog.DefaultMessageButtonsEnum.Cancel, null, null);

                Assert.Equal(DTMDialog.ResultMessageEnum.Cancel, result);
            }
        }
    }
}
