// Stand-in for the FDT 1.2 events of DTMs about redundant children.
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 events of DTMs about redundant children.
    /// </summary>
    public interface IDtmRedundancyEvents
    {
        /// <summary>Called by a DTM: OnAddedRedundantChild.</summary>
        bool OnAddedRedundantChild(string systemTag, string channelPath);

        /// <summary>Called by a DTM: OnRemovedRedundantChild.</summary>
        bool OnRemovedRedundantChild(string systemTag, string channelPath);
    }
}
