/*
 * Exception for factory service failures that can carry the name of the failing operation and
 * keeps that name through serialization.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace PellaTix
{
    [Serializable()]
    class FactoryServiceException : Exception, ISerializable
    {
        public FactoryServiceException() : base()
        {
        }

        public FactoryServiceException(string message) : base(message)
        {
        }

        public FactoryServiceException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Constructors without an operationName argument leave OperationName null.
        /// </summary>
        public FactoryServiceException(string message, string operationName) : base(message)
        {
            OperationName = operationName;
        }

        public FactoryServiceException(string message, Exception innerException, string operationName) : base(message, innerException)
        {
            OperationName = operationName;
        }

        /// <summary>
        /// Reads OperationName under the key GetObjectData writes. Both use the property name, so
        /// the key changes if the property is renamed, and data serialized under the old name would
        /// then no longer be read.
        /// </summary>
        protected FactoryServiceException(SerializationInfo exceptionInfo,
            StreamingContext exceptionContext)
            : base(exceptionInfo, exceptionContext)
        {
            OperationName = exceptionInfo.GetString(nameof(OperationName));
        }

        public string OperationName { get; set; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base call stores the message, the inner exception and the other standard fields
            // before the extra value is added.
            base.GetObjectData(info, context);
            info.AddValue(nameof(OperationName), OperationName);
        }
    }
}
