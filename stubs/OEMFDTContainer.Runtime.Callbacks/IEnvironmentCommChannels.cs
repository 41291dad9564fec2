// Stand-in for the FDT container runtime's communication channel callback (OEMFDTContainer.Runtime.Callbacks.IEnvironmentCommChannels).
namespace OEMFDTContainer.Runtime.Callbacks
{
    /// <summary>Communication channels the environment offers.</summary>
    public interface IEnvironmentCommChannels
    {
        /// <summary>Gets a channel reference.</summary>
        object GetChannelReference(string channelId);

        /// <summary>Releases a channel reference.</summary>
        void ReleaseChannelReference(string channelId);
    }
}
