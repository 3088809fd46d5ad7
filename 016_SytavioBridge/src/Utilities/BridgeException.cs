using System;
using Sytavio.Bridge.ServiceData;

namespace Sytavio.Bridge.Utilities
{
    /// <summary>
    /// An exception class thrown by the programmer
    /// and its dependencies. Handled by the bridge receiver.
    /// </summary>
    [Serializable ()]
    public class BridgeException : ApplicationException
    {
        /// <summary>
        /// This stays null when no product record is associated. Pnc, Elc and FirmwareCode then
        /// return empty strings.
        /// </summary>
        private BridgeDataSet.BridgeDataTableRow _Record;
        /// <summary>
        /// Constructs a BridgeException with no specified detail
        /// and no associated product code record.
        /// </summary>
        public BridgeException()
        {
            System.Diagnostics.StackTrace strace;
            System.Diagnostics.StackFrame sframe;
            System.Reflection.MethodBase invoker;

            strace = new System.Diagnostics.StackTrace();

            // Frame 1 is the method that called this constructor. Its type and name become Source.
            sframe = strace.GetFrame(1);
            invoker = sframe.GetMethod();
            Source = invoker.ReflectedType.FullName + "." + invoker.Name;
        }

        /// <summary>
        /// Constructs a BridgeException with the specified diagnostic detail
        /// and no associated product code record.
        /// </summary>
        /// <param name="message">the diagnostic message</param>
        /// <returns>a BridgeException instance</returns>
        public BridgeException(string message) :
            base(message)
        {
            System.Diagnostics.StackTrace strace;
            System.Diagnostics.StackFrame sframe;
            System.Reflection.MethodBase invoker;

            strace = new System.Diagnostics.StackTrace();

            sframe = strace.GetFrame(1);
            invoker = sframe.GetMethod();
            Source = invoker.ReflectedType.FullName + "." + invoker.Name;
        }

        /// <summary>
        /// Constructs a BridgeException with the specified associated
        /// product code record and diagnostic detail.
        /// </summary>
        /// <param name="referenceRecord">the product code record</param>
        /// <param name="message">the diagnostic message</param>
        /// <returns>a BridgeException instance</returns>
        public BridgeException(BridgeDataSet.BridgeDataTableRow referenceRecord,
                               string message) :
            base(message)
        {
            // The record is stored for Pnc, Elc and FirmwareCode. Callers that clear SelRecord
            // first pass null here.
            _Record = referenceRecord;

            System.Diagnostics.StackTrace strace;
            System.Diagnostics.StackFrame sframe;
            System.Reflection.MethodBase invoker;

            strace = new System.Diagnostics.StackTrace();

            sframe = strace.GetFrame(1);
            invoker = sframe.GetMethod();
            Source = invoker.ReflectedType.FullName + "." + invoker.Name;
        }

        /// <summary>
        /// Constructs a BridgeException with the specified associated
        /// record details, diagnostic information and
        /// a reference to the inner exception that is the cause
        /// of this exception.
        /// </summary>
        /// <param name="referenceRecord">the product code record</param>
        /// <param name="message">the diagnostic message</param>
        /// <param name="inner">the inner exception</param>
        /// <returns>a BridgeException instance</returns>
        public BridgeException(BridgeDataSet.BridgeDataTableRow referenceRecord,
                               string message,
                               System.Exception inner) :
            base(message, inner)
        {
            // This form keeps the cause as InnerException, and ToString prints it in place of this
            // exception's own stack trace.
            _Record = referenceRecord;

            System.Diagnostics.StackTrace strace;
            System.Diagnostics.StackFrame sframe;
            System.Reflection.MethodBase invoker;

            strace = new System.Diagnostics.StackTrace();

            sframe = strace.GetFrame(1);
            invoker = sframe.GetMethod();
            Source = invoker.ReflectedType.FullName + "." + invoker.Name;
        }

        /// <summary>
        /// Constructs a BridgeException with a specified diagnostic
        /// information and a reference to the inner exception that
        /// is the cause of this exception. No product code record
        /// is associated with this exception.
        /// </summary> 
        /// <param name="message">the diagnostic message</param>
        /// <param name="inner">the inner exception</param>
        /// <returns>a BridgeException instance</returns>
        public BridgeException(string message,
                               System.Exception inner) :
            base(message, inner)
        {
            System.Diagnostics.StackTrace strace;
            System.Diagnostics.StackFrame sframe;
            System.Reflection.MethodBase invoker;

            strace = new System.Diagnostics.StackTrace();

            sframe = strace.GetFrame(1);
            invoker = sframe.GetMethod();
            Source = invoker.ReflectedType.FullName + "." + invoker.Name;
        }

        /// <summary>
        /// Constructor: Needed for serialization
        /// when exception propagates from a remoting server
        /// to the client.	
        /// </summary>
        /// <param name="info">serialization info</param>
        /// <param name="context">streaming context</param>
        protected BridgeException (
                System.Runtime.Serialization.SerializationInfo info,
                System.Runtime.Serialization.StreamingContext context) :
            base(info, context)
        {
        }

        /// <summary>
        /// Constructs a BridgeException with a formatted diagnostic
        /// message and no associated product code record.
        /// </summary>
        public BridgeException(string format, params object[] pars) :
            this(String.Format(format, pars))
        {
        }

        /// <summary>
        /// Sets the SerializationInfo with information about the exception.
        /// </summary>
        /// <param name="info">the SerializationInfo that holds the serialized
        /// object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains
        /// contextual information about the source or destination.</param>
        [System.Security.Permissions.SecurityPermissionAttribute(
            System.Security.Permissions.SecurityAction.Demand,
            SerializationFormatter=true)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
                                           System.Runtime.Serialization.StreamingContext context)
        {
            // Only the base exception data is serialized.
            base.GetObjectData (info, context);
        }

        /// <summary>
        /// Indicates efficiently if the product code record information
        /// is accessible.
        /// </summary>
        /// <returns>True is the record information
        /// is accessible, False otherwise</returns>
        public bool RecordAssigned
        {
            get
            {
                // This is false whenever a null record was passed, including every constructor
                // that takes no record.
                return (_Record != null);
            }
        }

        /// <summary>
        /// Provides the ProductID field of the product code record.
        /// </summary>
        /// <returns>A string representing the ProductID</returns>
        public string Pnc
        {
            get
            {
                if (_Record != null)
                {
                    // This returns the PNC column of the associated row.
                    return _Record.PNC;
                }
                return "";
            }
        }

        /// <summary>
        /// Provides the PartNumber field of the product code record.
        /// </summary>
        /// <returns>A string representing the PartNumber</returns>
        public string Elc
        {
            get
            {
                if (_Record != null)
                {
                    return _Record.ELC;
                }
                return "";
            }
        }

        /// <summary>
        /// Provides the FirmwareCode field of the product code record.
        /// </summary>
        /// <returns>A string representing the FirmwareCode</returns>
        public string FirmwareCode
        {
            get
            {
                if (_Record != null)
                {
                    return _Record.FirmwareCode;
                }
                return "";
            }
        }

        /// <summary>
        /// Indicates if this exception was raised due to
        /// a board selection entry when more than one record is present.
        /// </summary>
        /// <returns>True if the exception is related to the functionality,
        /// False otherwise.</returns>
        public bool BoardSelection
        {
            // This flag is never set by any constructor, so it stays false unless a catcher or
            // thrower assigns it.
            set;
            get;
        }

        public override string ToString()
        {
            System.Text.StringBuilder stringbuilder = new System.Text.StringBuilder();
            stringbuilder.AppendLine(base.ToString());
            if (RecordAssigned)
            {
                // PNC and ELC are added only when a record is assigned, and the line break follows
                // either way.
                stringbuilder.AppendFormat("PNC/ELC= {0}/{1}", Pnc, Elc);
            }
            stringbuilder.AppendLine();
            // The inner exception's text, which includes its own trace, takes the place of this
            // exception's stack trace.
            if (this.InnerException != null)
            {
                stringbuilder.AppendLine(this.InnerException.ToString());
            }
            else
            {
                stringbuilder.AppendLine(this.StackTrace);
            }

            return stringbuilder.ToString();
        }
    }
}
