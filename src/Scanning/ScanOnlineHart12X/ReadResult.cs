/*
 * Holds the outcome of a Hart command read: whether it succeeded, and the response text, which is
 * null on failure.
 */
namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineHart12X
{
// ReSharper restore InconsistentNaming
    public class ReadResult
    {
        public ReadResult(bool success, string response)
        {
            this.Success = success;
            this.Response = response;
        }

        public string Response { get; private set; }

        public bool Success { get; private set; }
    }
}
