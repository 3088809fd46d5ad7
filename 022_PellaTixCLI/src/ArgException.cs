using System;

namespace PellaTix.CLI
{
    /// <summary>
    /// Custom arguments exceptions.
    /// </summary>
    internal class ArgException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ArgException"/> class.
        /// </summary>
        /// <param name="message">Provide the message description.</param>
        public ArgException(string message)
            : base(message)
        { }
    }
}
