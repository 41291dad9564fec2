/*
 * Checks that the environment DtmCallbackInterceptor.GetEnvironment wraps around a mocked
 * container hands each scan response to the static ScanResponseHandler first. A true result
 * swallows the response, false passes it on, and with no handler every response reaches the
 * container.
 */
using Jigfdt.Fdt100;
using LANLAVAN.BRAMENO.Fdt.DefaultContext;
using Moq;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.DefaultContext
{
    public class DtmCallbackInterceptorTests
    {
        [Fact]
        public void AScanResponseTakenByTheHandlerDoesNotReachTheContainer()
        {
            var container = new Mock<Jigfdt.Fdt100.IFdtContainer>();
            var events = container.As<IDtmEvents>();
            var decorator = (IDtmEvents)new DtmCallbackInterceptor(null).GetEnvironment("dtm", container.Object);
            try
            {
                // Returns true only for "taken", so call 1 is swallowed and call 2 passes.
                FdtContainerDecoratorInterceptor.ScanResponseHandler = (invokeId, response, isScanEvent, finalResult) => response == "taken";
                decorator.OnScanResponse("1", "taken");
                decorator.OnScanResponse("2", "passed");
                FdtContainerDecoratorInterceptor.ScanResponseHandler = null;
                // With the handler cleared, even "taken" reaches the container.
                decorator.OnScanResponse("3", "taken");
            }
            finally
            {
                // The handler is static, so it is cleared even when a call throws, to keep it out
                // of other tests.
                FdtContainerDecoratorInterceptor.ScanResponseHandler = null;
            }

            events.Verify(e => e.OnScanResponse("1", It.IsAny<string>()), Times.Never());
            events.Verify(e => e.OnScanResponse("2", "passed"), Times.Once());
            events.Verify(e => e.OnScanResponse("3", "taken"), Times.Once());
        }
    }
}
