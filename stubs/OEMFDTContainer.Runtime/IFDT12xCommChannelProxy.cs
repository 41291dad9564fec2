// Stand-in for the FDT 1.2 part of the FDT container runtime's proxy of a communication channel (OEMFDTContainer.Runtime.IFDT12xCommChannelProxy).
namespace OEMFDTContainer.Runtime
{
    using Jigfdt.Fdt100;

    /// <summary>The FDT 1.2 part of the FDT container runtime's proxy of a communication channel.</summary>
    public interface IFDT12xCommChannelProxy
    {
        /// <summary>Gets the FDT 1.2 communication channel.</summary>
        IFdtCommunication FDTChannel { get; }
    }
}
