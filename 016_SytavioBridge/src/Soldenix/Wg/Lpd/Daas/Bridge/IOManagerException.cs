/*
 * Serializable application exception whose public constructors record, as the exception's Source,
 * the method that created it. Each one walks the current stack one frame up and writes that
 * method's reflected type's full name and its method name into Source, replacing the default
 * value. The serialization constructor and GetObjectData only pass through to the base, since the
 * type adds no fields.
 */
using System;

namespace Soldenix.Wg.Lpd.Daas.Bridge
{
    #region IOManagerException

    /// <summary>
    /// Custom exception for IOManager classes. Raised and Caught by AbstractIOManager
    /// </summary>
    [Serializable()]
    public class IOManagerException : ApplicationException
    {
        #region Constructors

        public IOManagerException() : base()
        {
            // Frame 0 is this constructor, so GetFrame(1) is the method that executed new; if a
            // subclass constructor chains here, frame 1 is that constructor instead.
            System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace();
            System.Diagnostics.StackFrame frame = trace.GetFrame(1);
            System.Reflection.MethodBase mbase = frame.GetMethod();
            // Example: thrown from method Open of type MyApp.IO.Reader, Source becomes
            // MyApp.IO.Reader.Open.
            this.Source = mbase.ReflectedType.FullName + "." + mbase.Name;
        }
        public IOManagerException(string message) : base(message)
        {
            System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace();
            System.Diagnostics.StackFrame frame = trace.GetFrame(1);
            System.Reflection.MethodBase mbase = frame.GetMethod();
            this.Source = mbase.ReflectedType.FullName + "." + mbase.Name;
        }
        public IOManagerException(string message, Exception inner) : base(message, inner)
        {
            System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace();
            System.Diagnostics.StackFrame frame = trace.GetFrame(1);
            System.Reflection.MethodBase mbase = frame.GetMethod();
            this.Source = mbase.ReflectedType.FullName + "." + mbase.Name;
        }
        /// <summary>
        /// Used when deserializing; it does not rerun the stack walk.
        /// </summary>
        protected IOManagerException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }

        #endregion

        #region GetObjectData

        /// <summary>
        /// No additional members, so as per suggestion by the compiler the parameters are
        /// passed along
        /// </summary>
        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.Demand,
            SerializationFormatter = true)]
        public override void GetObjectData(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion
    }

    #endregion
}
