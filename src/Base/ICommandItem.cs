namespace LANLAVAN.BRAMENO
{
    using System.Collections.Generic;
    using LANLAVAN.BRAMENO.Helpers;

    /// <summary>
    /// A command of a menu: it can be enabled, hidden and checked, holds sub-commands and runs its procedure.
    /// </summary>
    public interface ICommandItem : ICommandItemBase, ICommandProvider
    {
        /// <summary>
        /// Gets or sets a value indicating whether the command is checked.
        /// </summary>
        bool Checked { get; set; }

        /// <summary>
        /// Gets a copy of the sub-commands, so they can be removed while it is enumerated.
        /// </summary>
        IEnumerable<ICommandItem> ChildCommands { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the command can be run.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the command is hidden.
        /// </summary>
        bool Hidden { get; set; }

        /// <summary>
        /// Gets or sets the position among the commands.
        /// </summary>
        int SortIndex { get; set; }

        /// <summary>
        /// Gets the tooltip.
        /// </summary>
        TranslatableString Tooltip { get; }

        /// <summary>
        /// Runs the command's procedure.
        /// </summary>
        /// <returns>The result; a failed result when the command is disabled or has no procedure.</returns>
        ICommandResult Execute();
    }
}
