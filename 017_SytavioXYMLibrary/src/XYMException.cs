using System;

namespace Sytavio.XYMLibrary
{
	
	/// <summary>
	/// Library error. Its constructors are internal, so only this library raises it. TryCalculate
	/// also uses it to report NaN or infinite results.
	/// </summary>
	[Serializable]
	public class XYMException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="XYMException"/> class.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		internal XYMException(string message)
			: this(message, null)
		{

		}


		/// <summary>
		/// Initializes a new instance of the <see cref="XYMException"/> class.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		/// <param name="innerException">The exception that is the cause of the current exception, or a null reference (Nothing in Visual Basic) if no inner exception is specified.</param>
		internal XYMException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
