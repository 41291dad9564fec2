// Stand-in for the FDT container runtime's log listener callback (OEMFDTContainer.Runtime.Callbacks.ILogEventListener).
namespace OEMFDTContainer.Runtime.Callbacks
{
    /// <summary>Receives the runtime's log and audit trail events.</summary>
    public interface ILogEventListener
    {
        /// <summary>Logs an event.</summary>
        void LogEvent(LogEvent eventData);

        /// <summary>Notifies an audit trail event.</summary>
        void NotifyAuditTrail(AuditTrailEvent eventData);
    }
}
