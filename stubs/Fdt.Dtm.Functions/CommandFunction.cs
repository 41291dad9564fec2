// Stand-in for the FDT 2 command function of a DTM (Fdt.Dtm.Functions.CommandFunction).
namespace Fdt.Dtm.Functions
{
    /// <summary>The FDT 2 command function of a DTM.</summary>
    public class CommandFunction
    {
        /// <summary>Initializes a new instance.</summary>
        /// <param name="functionId">The function id.</param>
        /// <param name="label">The label.</param>
        /// <param name="enabled">True when enabled.</param>
        /// <param name="hidden">True when hidden.</param>
        public CommandFunction(int functionId, string label, bool enabled, bool hidden)
        {
            this.FunctionId = functionId;
            this.Label = label;
            this.Enabled = enabled;
            this.Hidden = hidden;
        }

        /// <summary>Gets the function id.</summary>
        public int FunctionId { get; private set; }

        /// <summary>Gets the label.</summary>
        public string Label { get; private set; }

        /// <summary>Gets a value indicating whether the function is enabled.</summary>
        public bool Enabled { get; private set; }

        /// <summary>Gets a value indicating whether the function is hidden.</summary>
        public bool Hidden { get; private set; }
    }
}
