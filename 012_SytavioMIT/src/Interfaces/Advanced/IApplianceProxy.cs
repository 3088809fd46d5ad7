/*
 * Declares operations on the connected appliance: boot activation, board selection and
 * reactivation from lists of candidate board ids, sector choice, connection and restart, with
 * board calls returning a BoardActivationResult.
 */
using Sytavio.RENBETIX.Daas;

namespace Sytavio.MIT.Interfaces.Advanced
{
    public interface IApplianceProxy
    {
        void ActivateBoot ();

        BoardActivationResult SelectBoard (byte[] boardIdsToTry);

        /// <summary>
        /// boardIdsToTry defaults to null, so a caller may activate without passing any candidate
        /// ids.
        /// </summary>
        BoardActivationResult ActivateBoard (byte[] boardIdsToTry = null);

        BoardActivationResult ReactivateBoard ();

        BoardActivationResult ReactivateBoard (byte[] boardIdsToTry);

        void ChooseSector (ushort sector);

        string TestConnectionAndGetStringId ();

        void Restart ();

        void SelectNullBoard ();

        string Connect (byte firmwareIdIndex = 0);

        /// <summary>
        /// Nullable, so readers must handle a null board id.
        /// </summary>
        byte? BoardToSelectAfterProgramming { get; }
    }
}
