using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT.Components.Commands
{
    /// <summary>
    /// Puts the microcontroller stack to a well-known state. Empty implementation,
    /// left for voiding the accomplishment of this step.
    /// </summary>
    internal class MoveStackNull : IMoveStack
    {
        private readonly ILogger logger;
        public MoveStackNull(ILogger logger) { this.logger = logger; }

        /// <summary>
        /// Only logs; the stack is left unchanged on platforms that use this implementation.
        /// </summary>
        public void Execute(ISettings settings)
        {
            logger.Log(LogLevel.Concise, "Skipping procedure for moving stack because this functionality is not needed or not available on selected platform...");
        }
    }
}
