// Stand-in for the FDT container runtime's exception for a DTM user interface that failed to close (OEMFDTContainer.Runtime.Exceptions.DTMActiveXDisposeException).
namespace OEMFDTContainer.Runtime.Exceptions
{
    /// <summary>The FDT container runtime's exception for a DTM user interface that failed to close.</summary>
    public class DTMActiveXDisposeException : RuntimeFrameException
    {
        /// <summary>Initializes a new instance.</summary>
        /// <param name="message">The message.</param>
        public DTMActiveXDisposeException(string message) : base(message)
        {
        }
    }
}
