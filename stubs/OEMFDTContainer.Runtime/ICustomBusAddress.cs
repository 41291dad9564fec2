// Stand-in for the FDT container runtime's bus address of a DTM for a protocol (OEMFDTContainer.Runtime.ICustomBusAddress).
namespace OEMFDTContainer.Runtime
{
    /// <summary>The FDT container runtime's bus address of a DTM for a protocol.</summary>
    public interface ICustomBusAddress
    {
        /// <summary>Gets the address as shown.</summary>
        string DisplayAddress { get; }
    }
}
