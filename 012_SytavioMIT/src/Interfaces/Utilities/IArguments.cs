/*
 * Declares named string arguments, read and written by name, with all names listed.
 */
namespace Sytavio.MIT.Interfaces.Utilities
{
    public interface IArguments
    {
        string this[string param] { get; set; }
        string[] Names { get; }
    }
}
