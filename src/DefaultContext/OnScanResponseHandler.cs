namespace LANLAVAN.BRAMENO.Fdt.DefaultContext
{
    /// <summary>
    /// Takes a scan response of a DTM before its container gets it.
    /// </summary>
    /// <param name="invokeId">The invoke id of the scan.</param>
    /// <param name="response">The scan response.</param>
    /// <param name="isIDtmScanEvent">True if the response came through the scan event interface, false if through the general DTM events.</param>
    /// <param name="finalResult">True if the response is the last one of the scan.</param>
    /// <returns><c>true</c> if the response has been consumed and is not to be passed on.</returns>
    public delegate bool OnScanResponseHandler(string invokeId, string response, bool isIDtmScanEvent, bool finalResult);
}
