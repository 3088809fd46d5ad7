/*
 * Installation failure whose message is formatted from a format string and arguments.
 */
using System;

namespace Sytavio.SidekickSetupSupport.Installation
{
	public class InstallationException : Exception
	{
        public InstallationException(string format, params object[] pars) : base(string.Format(format, pars)) { }
	}
}
