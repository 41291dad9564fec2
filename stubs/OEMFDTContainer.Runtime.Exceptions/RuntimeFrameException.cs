// Stand-in for the FDT container runtime's base exception (OEMFDTContainer.Runtime.Exceptions.RuntimeFrameException).
namespace OEMFDTContainer.Runtime.Exceptions
{
    using System;

    /// <summary>The FDT container runtime's base exception.</summary>
    public class RuntimeFrameException : Exception
    {
        /// <summary>Initializes a new instance.</summary>
        /// <param name="message">The message.</param>
        public RuntimeFrameException(string message) : base(message)
        {
        }
    }
}
