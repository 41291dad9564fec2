// Stand-in for the FDT container runtime's log event (OEMFDTContainer.Runtime.Callbacks.LogEvent).
namespace OEMFDTContainer.Runtime.Callbacks
{
    /// <summary>One log entry of the runtime.</summary>
    public class LogEvent
    {
        /// <summary>Gets or sets the type.</summary>
        public LogEventTypeEnum Type { get; set; }

        /// <summary>Gets or sets the source.</summary>
        public string Source { get; set; }

        /// <summary>Gets or sets the message.</summary>
        public string Message { get; set; }

        /// <summary>Gets or sets the parameters.</summary>
        public object Data { get; set; }
    }
}
