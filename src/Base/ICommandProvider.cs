namespace LANLAVAN.BRAMENO
{
    using System.Collections.Generic;
    using LANLAVAN.BRAMENO.Delegates;
    using LANLAVAN.BRAMENO.Helpers;

    /// <summary>
    /// Holds commands (a node's menu or a command's sub-menu): they are added, found by id anywhere
    /// below the provider, and removed.
    /// </summary>
    public interface ICommandProvider
    {
        /// <summary>
        /// Gets the commands held directly by the provider, in the order of their sort index.
        /// </summary>
        IEnumerable<ICommandItem> Commands { get; }

        /// <summary>
        /// Adds a command.
        /// </summary>
        /// <param name="id">The id; ids may repeat.</param>
        /// <param name="sortIndex">The position among the commands.</param>
        /// <param name="text">The text.</param>
        /// <param name="tooltip">The tooltip.</param>
        /// <param name="commandProc">The procedure that runs the command, or <c>null</c> for a sub-menu.</param>
        /// <returns>The command.</returns>
        ICommandItem AddCommand(string id, int sortIndex, TranslatableString text, TranslatableString tooltip, CommandProc commandProc);

        /// <summary>
        /// Adds a command.
        /// </summary>
        /// <param name="commandItem">The command.</param>
        /// <returns>The command.</returns>
        ICommandItem AddCommand(ICommandItem commandItem);

        /// <summary>
        /// Finds the first command with an id, searching the commands and their sub-commands.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>The command, or <c>null</c>.</returns>
        ICommandItem FindCommand(string id);

        /// <summary>
        /// Finds all commands with an id, searching the commands and their sub-commands.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>The commands.</returns>
        IEnumerable<ICommandItem> FindCommands(string id);

        /// <summary>
        /// Removes a command held directly by the provider.
        /// </summary>
        /// <param name="commandItem">The command.</param>
        void RemoveCommand(ICommandItem commandItem);
    }
}
