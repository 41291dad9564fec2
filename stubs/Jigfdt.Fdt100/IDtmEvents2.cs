// Stand-in for the FDT 1.2 second DTM event interface (Jigfdt.Fdt100.IDtmEvents2).
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 second DTM event interface.
    /// </summary>
    public interface IDtmEvents2
    {
        /// <summary>OnStateChanged.</summary>
        void OnStateChanged(string systemTag, string xmldoc);
    }
}
