/*
 * Defines an exception derived from FdtException that DataRecordNotLockedException builds on, so
 * callers can catch both with one handler.
 */
using System;
using System.Runtime.Serialization;
using LANLAVAN.BRAMENO.Fdt.Exceptions;

namespace LANLAVAN.BRAMENO.Fdt.DefaultContext.Exceptions
{
    [Serializable]
    public class DbAdapter2Exception : FdtException
    {
        public DbAdapter2Exception() { }
        public DbAdapter2Exception(string message) : base(message) { }
        /// <summary>
        /// Forwarding innerException keeps the underlying cause reachable through InnerException.
        /// </summary>
        public DbAdapter2Exception(string message, System.Exception innerException) : base(message, innerException) { }
        protected DbAdapter2Exception(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
