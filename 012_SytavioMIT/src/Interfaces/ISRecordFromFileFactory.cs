/*
 * Instantiate builds an ISRecord from a path, and the overload adds a useNewImplementation flag.
 */
using Sytavio.RENBETIX.SRec;

namespace Sytavio.MIT.Interfaces {

    public interface ISRecordFromFileFactory {

        ISRecord Instantiate (string path);

        ISRecord Instantiate (string path, bool useNewImplementation);
    }
}
