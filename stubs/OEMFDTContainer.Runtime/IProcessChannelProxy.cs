// Stand-in for the FDT container runtime's proxy of a process channel (OEMFDTContainer.Runtime.IProcessChannelProxy).
namespace OEMFDTContainer.Runtime
{
    using System;
    using System.Collections.Generic;
    using global::Fdt;
    using Jigfdt.Fdt100;

    /// <summary>The FDT container runtime's proxy of a process channel.</summary>
    public interface IProcessChannelProxy : IDisposable
    {
        /// <summary>Gets the channel id.</summary>
        string ChannelID { get; }

        /// <summary>Gets the channel path.</summary>
        string ChannelPath { get; }

        /// <summary>Gets the FDT 1.2 channel.</summary>
        IFdtChannel FDTChannel { get; }

        /// <summary>Gets the supported protocols.</summary>
        IList<BusCategory> SupportedProtocols { get; }

        /// <summary>Gets the channel's parameters for a protocol as FDT XML.</summary>
        /// <param name="protocolId">The protocol.</param>
        /// <returns>The parameters.</returns>
        string GetFDTXmlParameters(string protocolId);

        /// <summary>Sets the channel's parameters for a protocol as FDT XML.</summary>
        /// <param name="protocolId">The protocol.</param>
        /// <param name="xmlValue">The parameters.</param>
        void SetFDTXMLParameters(string protocolId, string xmlValue);
    }
}
