// Stand-in for the FDT 1.2 audit trail events (Jigfdt.Fdt100.IDtmAuditTrailEvents).
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 audit trail events.
    /// </summary>
    public interface IDtmAuditTrailEvents
    {
        /// <summary>OnAuditTrailEvent.</summary>
        void OnAuditTrailEvent(string systemTag, string logEntry);

        /// <summary>OnEndTransaction.</summary>
        bool OnEndTransaction(string systemTag);

        /// <summary>OnStartTransaction.</summary>
        bool OnStartTransaction(string systemTag);
    }
}
