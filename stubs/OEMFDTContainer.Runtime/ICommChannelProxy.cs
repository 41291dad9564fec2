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

        /// <summary>Scans the channel's bus for a protocol; the callbacks get the progress and the result.</summary>
        void Scan(global::Fdt.Communication.ScanRequest scanRequest, DTMScanResultHandler progressCallback, DTMScanResultHandler finishedCallback);
    }
}
