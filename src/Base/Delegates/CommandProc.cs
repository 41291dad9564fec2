namespace LANLAVAN.BRAMENO.Delegates
{
    /// <summary>
    /// Runs a command.
    /// </summary>
    /// <param name="commandItem">The command that is run.</param>
    /// <returns>The result of the command.</returns>
    public delegate ICommandResult CommandProc(ICommandItemBase commandItem);
}
