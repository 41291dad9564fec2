// Stand-in for the FDT container runtime's exception for failed DTM calls (OEMFDTContainer.Runtime.Exceptions.DTMException).
namespace OEMFDTContainer.Runtime.Exceptions
{
    using System;

    /// <summary>A call into a DTM failed.</summary>
    [Serializable]
    public class DTMException : Exception
    {
        /// <summary>Initializes a new instance with a message.</summary>
        public DTMException(string message)
            : base(message)
        {
        }
    }
}
