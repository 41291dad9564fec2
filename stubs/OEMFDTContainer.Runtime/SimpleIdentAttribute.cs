// Stand-in for the FDT container runtime's identification attribute with a protocol specific name.
namespace OEMFDTContainer.Runtime
{
    /// <summary>
    /// An identification value with its protocol specific name.
    /// </summary>
    public class SimpleIdentAttribute : IdentAttribute
    {
        /// <summary>
        /// Gets or sets the protocol specific name.
        /// </summary>
        public string ProtocolSpecificName { get; set; }
    }
}
