/*
 * Builds ISettings either from a file path or from file contents already held in a string.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces {

    public interface IInputFileInterpreter {

        ISettings InstantiateFromInputFile (string inputFilePath);

        ISettings InstantiateFromInputFileContents(string inputFileContents);
    }
}
