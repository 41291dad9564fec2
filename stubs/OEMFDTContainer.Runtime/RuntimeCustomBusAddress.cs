// Part of the stand-in for the FDT container runtime: the bus address of a DTM for a protocol
// (ICustomBusAddress).
namespace OEMFDTContainer.Runtime
{
    /// <summary>
    /// A bus address as shown to the user.
    /// </summary>
    internal class RuntimeCustomBusAddress : ICustomBusAddress
    {
        public RuntimeCustomBusAddress(string displayAddress)
        {
            this.DisplayAddress = displayAddress;
        }

        public string DisplayAddress { get; private set; }
    }
}
