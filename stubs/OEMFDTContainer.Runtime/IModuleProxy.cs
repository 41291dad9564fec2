// Stand-in for the FDT container runtime's proxy of a module (OEMFDTContainer.Runtime.IModuleProxy).
namespace OEMFDTContainer.Runtime
{
    using System;

    /// <summary>The FDT container runtime's proxy of a module.</summary>
    public interface IModuleProxy : IDisposable
    {
    }
}
