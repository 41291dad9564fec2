// Stand-in for the online part of the FDT container runtime's DTM proxy (OEMFDTContainer.Runtime.IProxyBaseOnline).
namespace OEMFDTContainer.Runtime
{
    using global::Fdt.Dtm;

    /// <summary>The online part of the FDT container runtime's DTM proxy.</summary>
    public interface IProxyBaseOnline
    {
        /// <summary>Gets a value indicating whether the DTM is online.</summary>
        bool IsOnline { get; }

        /// <summary>Gets a value indicating whether the DTM can scan the hardware.</summary>
        bool SupportsHardwareScan { get; }

        /// <summary>Cancels the running operation.</summary>
        /// <returns>True when cancelled.</returns>
        bool CancelOperation();

        /// <summary>Downloads the parameters to the device.</summary>
        void DownloadParameters();

        /// <summary>Uploads the parameters from the device.</summary>
        void UploadParameters();

        /// <summary>Goes offline.</summary>
        /// <param name="force">True to abort the communication.</param>
        void GoOffline(bool force);

        /// <summary>Goes online.</summary>
        /// <param name="connectMode">The mode.</param>
        void GoOnline(ConnectMode connectMode);

        /// <summary>Goes online through a parent.</summary>
        /// <param name="connectMode">The mode.</param>
        /// <param name="parentNodeId">The parent.</param>
        void GoOnline(ConnectMode connectMode, string parentNodeId);
    }
}
