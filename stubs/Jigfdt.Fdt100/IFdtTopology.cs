// Stand-in for the FDT 1.2 frame interface to the project topology.
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 frame interface to the project topology.
    /// </summary>
    public interface IFdtTopology
    {
        /// <summary>Called by a DTM: CreateChild.</summary>
        string CreateChild(string deviceType, string channelPath);

        /// <summary>Called by a DTM: DeleteChild.</summary>
        bool DeleteChild(string systemTag, string channelPath);

        /// <summary>Called by a DTM: GetChildNodes.</summary>
        string GetChildNodes(string systemTag, string channelPath);

        /// <summary>Called by a DTM: GetDtmForSystemTag.</summary>
        IDtm GetDtmForSystemTag(string systemTag);

        /// <summary>Called by a DTM: GetDtmInfoList.</summary>
        string GetDtmInfoList();

        /// <summary>Called by a DTM: GetParentNodes.</summary>
        string GetParentNodes(string systemTag);

        /// <summary>Called by a DTM: MoveChild.</summary>
        bool MoveChild(string systemTag, string destinationchannelPath);

        /// <summary>Called by a DTM: ReleaseDtmForSystemTag.</summary>
        bool ReleaseDtmForSystemTag(string systemTag);
    }
}
