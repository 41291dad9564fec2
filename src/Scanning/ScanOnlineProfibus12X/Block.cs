namespace LANLAVAN.BRAMENO.Fdt.Scanning.ScanOnlineProfibus12X
{
    /// <summary>
    /// A block of a PROFIBUS device as the state machine keeps it: where it is (slot, index) and
    /// the message that goes with it.
    /// </summary>
    public class Block
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Block"/> class.
        /// </summary>
        /// <param name="slot">The slot of the block.</param>
        /// <param name="index">The index of the block.</param>
        /// <param name="message">The message that goes with the block.</param>
        public Block(int slot, int index, string message)
        {
            this.Message = message;
        }

        /// <summary>
        /// Gets the message that goes with the block.
        /// </summary>
        public string Message { get; private set; }
    }
}
