/*
 * Holds the event-handler delegate for programming algorithms, and its private constructor
 * prevents instances.
 */
namespace Sytavio.MIT.Interfaces.Utilities
{
    public class ProgrammingAlgorithmEvents
    {
        public delegate void ProgrammingAlgorithmEventHandler(object sender, ProgrammingAlgorithmEventArgs e);


        #region Ctors

        private ProgrammingAlgorithmEvents()
        {
        }

        #endregion
    }
}
