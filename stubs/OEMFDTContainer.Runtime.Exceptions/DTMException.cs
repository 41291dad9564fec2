// Stand-in for the FDT container runtime's exception of a failed DTM call.
using System;

namespace OEMFDTContainer.Runtime.Exceptions
{
    /// <summary>
    /// A call of a DTM failed.
    /// </summary>
    [Serializable]
    public class DTMException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DTMException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public DTMException(string message)
            : base(message)
        {
        }
    }
}
