using System;
using System.Runtime.Serialization;

namespace LANLAVAN.BRAMENO.Fdt.DefaultContext.Exceptions
{
    /// <summary>
    /// Exception that is thrown if a lock of DBAdapter2 records is not made.
    /// </summary>
    [Serializable]
    public class UnlockRecordException : DbAdapter2Exception
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UnlockRecordException"/> class. 
        /// </summary>
        public UnlockRecordException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnlockRecordException"/> class with a message.
        /// </summary>
        /// <param name="message">The message.</param>
        public UnlockRecordException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnlockRecordException"/> class with a message and base exception.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public UnlockRecordException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnlockRecordException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        protected UnlockRecordException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }
}
