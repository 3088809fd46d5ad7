/*
 * Builds an exception whose message comes from String.Format, so every placeholder in the format
 * string needs a matching parameter.
 */
using System;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Utilities
{
    public class ProtocolsException : ApplicationException
    {
        public ProtocolsException(string format_str, params object[] parameters) : base(String.Format(format_str, parameters)) { }
    }
}
