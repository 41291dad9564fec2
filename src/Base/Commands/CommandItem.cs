namespace LANLAVAN.BRAMENO.Commands
{
    using System.Collections.Generic;
    using System.Linq;
    using LANLAVAN.BRAMENO.Delegates;
    using LANLAVAN.BRAMENO.Helpers;

    /// <summary>
    /// A command of a menu with its sub-commands. It is enabled when made.
    /// </summary>
    public class CommandItem : ICommandItem
    {
        private readonly List<ICommandItem> commands = new List<ICommandItem>();

        private readonly CommandProc commandProc;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandItem"/> class.
        /// </summary>
        /// <param name="id">The id; ids may repeat.</param>
        /// <param name="sortIndex">The position among the commands.</param>
        /// <param name="text">The text.</param>
        /// <param name="tooltip">The tooltip.</param>
        /// <param name="commandProc">The procedure that runs the command, or <c>null</c> for a sub-menu.</param>
        public CommandItem(string id, int sortIndex, TranslatableString text, TranslatableString tooltip, CommandProc commandProc)
        {
            this.Id = id;
            this.SortIndex = sortIndex;
            this.Text = text;
            this.Tooltip = tooltip;
            this.commandProc = commandProc;
            this.Enabled = true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the command is checked.
        /// </summary>
        public bool Checked { get; set; }

        /// <summary>
        /// Gets a copy of the sub-commands, so they can be removed while it is enumerated.
        /// </summary>
        public IEnumerable<ICommandItem> ChildCommands
        {
            get { return this.Commands; }
        }

        /// <summary>
        /// Gets a copy of the sub-commands in the order of their sort index.
        /// </summary>
        public IEnumerable<ICommandItem> Commands
        {
            get
            {
                lock (this.commands)
                {
                    return this.commands.OrderBy(command => command.SortIndex).ToList();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the command can be run.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the command is hidden.
        /// </summary>
        public bool Hidden { get; set; }

        /// <summary>
        /// Gets the id.
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// Gets or sets the position among the commands.
        /// </summary>
        public int SortIndex { get; set; }

        /// <summary>
        /// Gets or sets the state the owner attached to the command.
        /// </summary>
        public object State { get; set; }

        /// <summary>
        /// Gets the text shown for the command.
        /// </summary>
        public TranslatableString Text { get; private set; }

        /// <summary>
        /// Gets the tooltip.
        /// </summary>
        public TranslatableString Tooltip { get; private set; }

        /// <summary>
        /// Adds a sub-command.
        /// </summary>
        /// <param name="id">The id; ids may repeat.</param>
        /// <param name="sortIndex">The position among the commands.</param>
        /// <param name="text">The text.</param>
        /// <param name="tooltip">The tooltip.</param>
        /// <param name="commandProc">The procedure that runs the command, or <c>null</c> for a sub-menu.</param>
        /// <returns>The command.</returns>
        public ICommandItem AddCommand(string id, int sortIndex, TranslatableString text, TranslatableString tooltip, CommandProc commandProc)
        {
            return this.AddCommand(new CommandItem(id, sortIndex, text, tooltip, commandProc));
        }

        /// <summary>
        /// Adds a sub-command.
        /// </summary>
        /// <param name="commandItem">The command.</param>
        /// <returns>The command.</returns>
        public ICommandItem AddCommand(ICommandItem commandItem)
        {
            lock (this.commands)
            {
                this.commands.Add(commandItem);
            }

            return commandItem;
        }

        /// <summary>
        /// Runs the command's procedure.
        /// </summary>
        /// <returns>The result; a failed result when the command is disabled or has no procedure.</returns>
        public ICommandResult Execute()
        {
            if (!this.Enabled || this.commandProc == null)
            {
                return new CommandResult(false);
            }

            return this.commandProc(this);
        }

        /// <summary>
        /// Finds the first command with an id among the sub-commands and theirs.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>The command, or <c>null</c>.</returns>
        public ICommandItem FindCommand(string id)
        {
            return this.FindCommands(id).FirstOrDefault();
        }

        /// <summary>
        /// Finds all commands with an id among the sub-commands and theirs, depth first.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>The commands.</returns>
        public IEnumerable<ICommandItem> FindCommands(string id)
        {
            List<ICommandItem> found = new List<ICommandItem>();
            foreach (ICommandItem command in this.Commands)
            {
                if (command.Id == id)
                {
                    found.Add(command);
                }

                found.AddRange(command.FindCommands(id));
            }

            return found;
        }

        /// <summary>
        /// Removes a sub-command.
        /// </summary>
        /// <param name="commandItem">The command.</param>
        public void RemoveCommand(ICommandItem commandItem)
        {
            lock (this.commands)
            {
                this.commands.Remove(commandItem);
            }
        }
    }
}
