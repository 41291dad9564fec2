// Stand-in for the FDT container runtime's FDT 1.2 bus address (OEMFDTContainer.Runtime.BusAddress).
namespace OEMFDTContainer.Runtime
{
    /// <summary>The FDT container runtime's FDT 1.2 bus address.</summary>
    public class BusAddress
    {
        /// <summary>Initializes a new instance.</summary>
        /// <param name="protocol">The protocol, or null.</param>
        /// <param name="busAddressString">The address.</param>
        public BusAddress(object protocol, string busAddressString)
        {
            this.Protocol = protocol;
            this.BusAddressString = busAddressString;
        }

        /// <summary>Gets the protocol.</summary>
        public object Protocol { get; private set; }

        /// <summary>Gets the address.</summary>
        public string BusAddressString { get; private set; }
    }
}
