// Stand-in for the FDT container runtime's identification value with a protocol specific name (OEMFDTContainer.Runtime.SimpleIdentAttribute).
namespace OEMFDTContainer.Runtime
{
    /// <summary>The FDT container runtime's identification value with a protocol specific name.</summary>
    public class SimpleIdentAttribute : IdentAttribute
    {
        /// <summary>Gets or sets the protocol specific name.</summary>
        public string ProtocolSpecificName { get; set; }
    }
}
