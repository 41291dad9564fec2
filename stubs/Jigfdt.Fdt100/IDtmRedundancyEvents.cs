// Stand-in for the FDT 1.2 redundancy events (Jigfdt.Fdt100.IDtmRedundancyEvents).
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 redundancy events.
    /// </summary>
    public interface IDtmRedundancyEvents
    {
        /// <summary>OnAddedRedundantChild.</summary>
        bool OnAddedRedundantChild(string systemTag, string channelPath);

        /// <summary>OnRemovedRedundantChild.</summary>
        bool OnRemovedRedundantChild(string systemTag, string channelPath);
    }
}
