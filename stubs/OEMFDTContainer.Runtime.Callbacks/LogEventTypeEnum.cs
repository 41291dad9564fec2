// Stand-in for the FDT container runtime's log levels (OEMFDTContainer.Runtime.Callbacks.LogEventTypeEnum).
namespace OEMFDTContainer.Runtime.Callbacks
{
    /// <summary>The level of a log event.</summary>
    public enum LogEventTypeEnum
    {
        /// <summary>Overview debug output.</summary>
        OverviewDebug,

        /// <summary>Trace debug output.</summary>
        TraceDebug,

        /// <summary>Logging debug output.</summary>
        LoggingDebug,

        /// <summary>Detailed debug output.</summary>
        DetailDebug,

        /// <summary>A warning.</summary>
        Warning,

        /// <summary>An error.</summary>
        Error,

        /// <summary>An exception.</summary>
        Exception,
    }
}
