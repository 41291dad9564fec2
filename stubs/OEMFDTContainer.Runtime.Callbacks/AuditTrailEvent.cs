// Stand-in for the FDT container runtime's audit trail event (OEMFDTContainer.Runtime.Callbacks.AuditTrailEvent).
namespace OEMFDTContainer.Runtime.Callbacks
{
    /// <summary>An audit trail entry.</summary>
    public class AuditTrailEvent
    {
    }
}
