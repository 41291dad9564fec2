// Stand-in for the FDT container runtime's proxy of a communication channel (OEMFDTContainer.Runtime.ICommChannelProxy).
namespace OEMFDTContainer.Runtime
{
    using System;
    using System.Collections.Generic;
    using global::Fdt;

    /// <summary>The FDT container runtime's proxy of a communication channel.</summary>
    public interface ICommChannelProxy : IDisposable
    {
        /// <summary>Gets the channel id.</summary>
        string ChannelID { get; }

        /// <summary>Gets the supported protocols.</summary>
        IList<BusCategory> SupportedProtocols { get; }

        /// <summary>Scans the channel; the handlers get the progress and the final result.</summary>
        void Scan(global::Fdt.Communication.ScanRequest scanRequest, DTMScanResultHandler progress, DTMScanResultHandler finished);
    }
}
