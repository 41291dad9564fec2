namespace LANLAVAN.BRAMENO.Fdt.Protocols
{
    /// <summary>
    /// Class holding the Command Request and Response information.
    /// </summary>
    public class CommandRequestResponseInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommandRequestResponseInformation "/> class.
        /// </summary>
        public CommandRequestResponseInformation()
        {
            // The strings start empty rather than null, so a fresh instance can be read without
            // null checks. The int properties start at 0. The public setters can still assign null
            // later.
            Data = string.Empty;
            ResponseType = string.Empty;
        }

        /// <summary>
        /// Gets or sets the command number.
        /// </summary>
        /// <value>
        /// The command number.
        /// </value>
        public int CommandNumber { get; set; }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        public string Data { get; set; }

        /// <summary>
        /// Gets or sets the device identifier.
        /// </summary>
        /// <value>
        /// The device identifier.
        /// </value>
        public int DeviceIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the type of the response.
        /// </summary>
        /// <value>
        /// The type of the response.
        /// </value>
        public string ResponseType { get; set; }

        /// <summary>
        /// Gets or sets the result first byte.
        /// </summary>
        /// <value>
        /// The result first byte.
        /// </value>
        public int ResultFirstByte { get; set; }

        /// <summary>
        /// Gets or sets the length of the result.
        /// </summary>
        /// <value>
        /// The length of the result.
        /// </value>
        public int ResultLength { get; set; }
    }
}
