/*
 * Merge takes IArguments plus the name of an input-file argument and returns IArguments.
 */
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Interfaces {

    public interface IArgumentsMerger {

        IArguments Merge (IArguments args, string inputFileArgname);
    }
}
