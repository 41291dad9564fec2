// Stand-in for the FDT container runtime's proxy of a process channel (OEMFDTContainer.Runtime.IProcessChannelProxy).
namespace OEMFDTContainer.Runtime
{
    using System;

    /// <summary>The FDT container runtime's proxy of a process channel.</summary>
    public interface IProcessChannelProxy : IDisposable
    {
    }
}
