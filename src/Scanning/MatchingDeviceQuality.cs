namespace LANLAVAN.BRAMENO.Fdt.Scanning
{
    /// <summary>
    /// Quality levels of a DTM device type matched to a found device, as the protocol handlers
    /// compute them: the lower, the better (1 matches exactly).
    /// </summary>
    public static class MatchingDeviceQuality
    {
        /// <summary>
        /// Manufacturer and device type match, only the device revision differs.
        /// </summary>
        public const int AlmostMatching = 2;
    }
}
