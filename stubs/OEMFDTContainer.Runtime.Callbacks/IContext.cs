// Stand-in for the FDT container runtime's context callback: what the frame hands the runtime when it
// starts it (environment services, log listener and the runtime configuration).
namespace OEMFDTContainer.Runtime.Callbacks
{
    /// <summary>
    /// The frame's services for the runtime.
    /// </summary>
    public interface IContext
    {
        /// <summary>Gets the environment: storage, GUI, callback interceptor.</summary>
        IEnvironment Environment { get; }

        /// <summary>Gets the listener of the runtime's log events.</summary>
        ILogEventListener LogEventListener { get; }

        /// <summary>Gets the runtime configuration as XML.</summary>
        string RuntimeFrameConfiguration { get; }
    }
}
