/*
 * Holds a file name and an array of expected content strings.
 */
namespace PellaTix
{
    class MinotiaFile
    {
        public string Name { get; set; }
        public string[] ExpectedContent { get; set; }
    }
}
