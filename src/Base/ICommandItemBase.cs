namespace LANLAVAN.BRAMENO
{
    using LANLAVAN.BRAMENO.Helpers;

    /// <summary>
    /// A command as its procedure sees it: its id, its text and the state the owner attached to it.
    /// </summary>
    public interface ICommandItemBase
    {
        /// <summary>
        /// Gets the id.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets or sets the state the owner attached to the command (for example the function it runs).
        /// </summary>
        object State { get; set; }

        /// <summary>
        /// Gets the text shown for the command.
        /// </summary>
        TranslatableString Text { get; }
    }
}
