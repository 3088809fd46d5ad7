/*
 * Lists three programming modes; Default is zero, so uninitialized values read as Default.
 */
namespace Sytavio.MIT.Interfaces.Utilities
{
    public enum ProgrammingMode
    {
        Default, Page, Burst
    }
}
