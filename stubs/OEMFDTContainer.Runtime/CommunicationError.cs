// Stand-in for the FDT container runtime's communication error (OEMFDTContainer.Runtime.CommunicationError).
namespace OEMFDTContainer.Runtime
{
    /// <summary>The FDT container runtime's communication error.</summary>
    public class CommunicationError
    {
        /// <summary>Gets or sets the description.</summary>
        public string Description { get; set; }
    }
}
