/*
 * Parses a string into either a runtime Type, returning object, or a generic T.
 */
using System;

namespace Sytavio.MIT.Interfaces
{
	public interface IArgumentsParser
	{
		
		object Parse (Type type, string representation);
		
		T Parse<T> (string representation);
	}
}
