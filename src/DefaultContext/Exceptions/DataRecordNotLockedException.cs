/*
 * Defines an exception type derived from DbAdapter2Exception, so catch blocks written for that
 * base type also receive it; every constructor only forwards to the base.
 */
using System;
using System.Runtime.Serialization;

namespace LANLAVAN.BRAMENO.Fdt.DefaultContext.Exceptions
{
    [Serializable]
    public class DataRecordNotLockedException : DbAdapter2Exception
    {
        public DataRecordNotLockedException() { }
        public DataRecordNotLockedException(string message) : base(message) { }
        public DataRecordNotLockedException(string message, System.Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// Lets formatter-based serialization rebuild the exception from SerializationInfo, which
        /// the Serializable attribute relies on.
        /// </summary>
        protected DataRecordNotLockedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
