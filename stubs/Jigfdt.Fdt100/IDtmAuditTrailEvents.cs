// Stand-in for the FDT 1.2 audit trail events of DTMs.
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 audit trail events of DTMs.
    /// </summary>
    public interface IDtmAuditTrailEvents
    {
        /// <summary>Called by a DTM: OnAuditTrailEvent.</summary>
        void OnAuditTrailEvent(string systemTag, string logEntry);

        /// <summary>Called by a DTM: OnEndTransaction.</summary>
        bool OnEndTransaction(string systemTag);

        /// <summary>Called by a DTM: OnStartTransaction.</summary>
        bool OnStartTransaction(string systemTag);
    }
}
