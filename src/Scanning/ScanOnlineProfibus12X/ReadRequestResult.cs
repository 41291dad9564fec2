namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineProfibus12X
{
    /// <summary>
    /// Valid defaults to false and Response to null. A failed read leaves Response null.
    /// </summary>
    public class ReadRequestResult
    {
        /// <summary>
        /// The responses data block
        /// </summary>
        private string response;
        public string Response
        {
            get { return response; }
            set { response = value; }
        }
        /// <summary>
        /// Indicates if the response is valid
        /// </summary>
        private bool valid;
        public bool Valid
        {
            get { return valid; }
            set { valid = value; }
        }
    }
}
