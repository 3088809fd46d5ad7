/*
 * Read takes a file path and returns a string array.
 */
namespace Sytavio.MIT.Interfaces {

    public interface IArgumentsFileReader {

        string[] Read (string args_file_path);
    }
}
