/*
 * Exception whose message is the format string filled in with the given parameters; the raw
 * parameter values remain available through Parameters.
 */
using System;

namespace Sytavio.Sidekick.Diagnostics.Utilities
{
    public class DiagnosticsException : System.ApplicationException
    {
        public readonly object[] Parameters;

        public DiagnosticsException(string format_str, params object[] parameters)
            : base(String.Format(format_str, parameters))
        {
            Parameters = parameters;
        }
    }
}
