// Stand-in for the FDT 1.2 frame interface to the block type managers of the topology.
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 frame interface to the block type managers of the topology.
    /// </summary>
    public interface IFdtBtmTopology
    {
        /// <summary>Called by a DTM: GetBtmForSystemTag.</summary>
        IBtm GetBtmForSystemTag(string systemTag);

        /// <summary>Called by a DTM: GetBtmInfoList.</summary>
        string GetBtmInfoList();

        /// <summary>Called by a DTM: ReleaseBtmForSystemTag.</summary>
        bool ReleaseBtmForSystemTag(string systemTag);
    }
}
