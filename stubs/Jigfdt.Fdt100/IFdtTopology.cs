// Stand-in for the FDT 1.2 container topology interface (Jigfdt.Fdt100.IFdtTopology).
namespace Jigfdt.Fdt100
{
    /// <summary>
    /// The FDT 1.2 container topology interface.
    /// </summary>
    public interface IFdtTopology
    {
        /// <summary>CreateChild.</summary>
        string CreateChild(string deviceType, string channelPath);

        /// <summary>DeleteChild.</summary>
        bool DeleteChild(string systemTag, string channelPath);

        /// <summary>GetChildNodes.</summary>
        string GetChildNodes(string systemTag, string channelPath);

        /// <summary>GetDtmForSystemTag.</summary>
        IDtm GetDtmForSystemTag(string systemTag);

        /// <summary>GetDtmInfoList.</summary>
        string GetDtmInfoList();

        /// <summary>GetParentNodes.</summary>
        string GetParentNodes(string systemTag);

        /// <summary>MoveChild.</summary>
        bool MoveChild(string systemTag, string destinationchannelPath);

        /// <summary>ReleaseDtmForSystemTag.</summary>
        bool ReleaseDtmForSystemTag(string systemTag);
    }
}
