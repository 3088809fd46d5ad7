/*
 * Declares settable descriptive settings: vendor and family strings, comments, example boards,
 * product lines, an erase warning and a flag telling whether cloning is required.
 */
namespace Sytavio.MIT.Interfaces.Utilities
{
    public interface ISettingsInfo
    {
        string McuVendor              { get; set; }
        string McuFamily              { get; set; }
        string Comments               { get; set; }
        string[] BoardExamples        { get; set; }
        ProductLine[] ProductLines    { get; set; }
        string EraseWarning           { get; set; }
        bool MustBeCloned             { get; set; }
    }
}
