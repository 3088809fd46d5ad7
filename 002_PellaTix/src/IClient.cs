/*
 * Declares the sources a key pair can come from, and an internal client contract for sessions and
 * timed commands.
 */
namespace PellaTix
{
    public enum KeyPairGen
    {
        TestStation, TargetDevice, SourceFile
    }

    internal interface IClient
    {
        void OpenSession();
        void CloseSession();

        /// <summary>
        /// The timeout defaults to 10 seconds.
        /// </summary>
        CommandResult CreateAndRunCommandNew(string commandText, int timeoutInSec = 10, bool CatchSshTOut = true);
    }
}
