/*
 * Checks how the progress receiver maps runtime progress events onto one progress item in the
 * handler: shown events add the item once and update it, and a hidden event removes it.
 */
using LANLAVAN.BRAMENO.Fdt.Progress;
using LANLAVAN.BRAMENO.Helpers;
using Moq;
using OEMFDTContainer.Runtime;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.Progress
{
    public class FdtContainerProgressEventReceiverTests
    {
        [Fact]
        public void RuntimeProgressShowsOneItemUntilItIsHiddenAtCompletion()
        {
            var handler = new Mock<IProgressHandler>();
            var receiver = new FdtContainerProgressEventReceiver(handler.Object, null, new TranslatableString("Loading"), 100);

            receiver.HandleProgressEvent(this, new ProgressEventArgs { Show = true, Message = "a", Progress = 10 });
            receiver.HandleProgressEvent(this, new ProgressEventArgs { Show = true, Message = "b", Progress = 40 });
            // The second shown event updated the same item rather than adding another one.
            IProgressItem item = receiver.ProgressItem;

            handler.Verify(h => h.Add(It.IsAny<IProgressItem>()), Times.Once());
            Assert.Equal("b", item.Text);
            Assert.Equal(40, item.CountCurrent);

            receiver.HandleProgressEvent(this, new ProgressEventArgs { Show = false, Progress = 100 });

            handler.Verify(h => h.Remove(item), Times.Once());
            Assert.Null(receiver.ProgressItem);
            // The receiver lets go of the item, but the item keeps the last progress, 100.
            Assert.Equal(100, item.CountCurrent);
        }
    }
}
