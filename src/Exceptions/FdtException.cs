/*
 * Gives the FDT frame module its own serializable exception type, passing message and inner
 * exception straight to BaseException.
 */
using System;
using System.Runtime.Serialization;
using LANLAVAN.BRAMENO.Exceptions;

namespace LANLAVAN.BRAMENO.Fdt
{
    /// <summary>
    /// Exception of the FDT frame module.
    /// </summary>
    [Serializable]
    public class FdtException : BaseException
    {
        public FdtException() { }
        public FdtException(string message) : base(message) { }
        public FdtException(string message, System.Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// Deserialization calls this constructor to rebuild the exception from its serialized
        /// state, because Exception implements ISerializable.
        /// </summary>
        protected FdtException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}

namespace LANLAVAN.BRAMENO.Fdt.Exceptions
{
}
