/*
 * Carries a ProtocolResult code in an exception for callers to inspect.
 */
using System;

namespace Sytavio.Bridge.Protocols
{
	internal class ProtocolResultException : ApplicationException
	{

		public ProtocolResult Result;

		public ProtocolResultException(ProtocolResult res)
		{
			Result = res;
		}

	}
}
