// Stand-in for the FDT 1.2 events a DTM raises to the frame (second version).
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 events a DTM raises to the frame (second version).
    /// </summary>
    public interface IDtmEvents2
    {
        /// <summary>Called by a DTM: OnStateChanged.</summary>
        void OnStateChanged(string systemTag, string xmldoc);
    }
}
