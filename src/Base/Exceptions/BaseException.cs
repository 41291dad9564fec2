using System;
using System.Runtime.Serialization;

namespace LANLAVAN.BRAMENO.Exceptions
{
    /// <summary>
    /// Base of the product's own exceptions.
    /// </summary>
    [Serializable]
    public class BaseException : System.Exception
    {
        public BaseException() { }
        public BaseException(string message) : base(message) { }
        public BaseException(string message, System.Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// Serialization constructor, needed with Serializable to rebuild the exception from
        /// SerializationInfo; derived exceptions can call it.
        /// </summary>
        protected BaseException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
