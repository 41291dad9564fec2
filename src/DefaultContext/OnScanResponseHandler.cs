namespace LANLAVAN.BRAMENO.Fdt.DefaultContext
{
    /// <summary>
    /// Handles a scan answer a DTM sends to the frame.
    /// </summary>
    /// <param name="invokeId">The invoke id of the scan request.</param>
    /// <param name="response">The answer.</param>
    /// <param name="isIDtmScanEvent">Whether the answer came through the scan events interface.</param>
    /// <param name="finalResult">Whether the answer is the final one.</param>
    /// <returns><c>true</c> if the answer was handled and must not be passed on.</returns>
    public delegate bool OnScanResponseHandler(string invokeId, string response, bool isIDtmScanEvent, bool finalResult);
}
