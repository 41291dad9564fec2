namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// The operation phase a user works in (the same members as the runtime's).
    /// </summary>
    public enum OperationPhase
    {
        /// <summary>
        /// Data exchange.
        /// </summary>
        Data_Exchange,

        /// <summary>
        /// Identification.
        /// </summary>
        Identification,

        /// <summary>
        /// Process interface configuration.
        /// </summary>
        PI_Configuration,

        /// <summary>
        /// Simulation.
        /// </summary>
        Simulation,

        /// <summary>
        /// Startup.
        /// </summary>
        Startup,

        /// <summary>
        /// Start up (a separate member of the runtime).
        /// </summary>
        Start_Up,
    }
}
