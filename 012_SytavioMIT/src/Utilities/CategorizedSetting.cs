/*
 * Holds one setting as category, name and value strings, each null until assigned.
 */
namespace Sytavio.MIT.Utilities
{
    struct CategorizedSetting
    {
        public string category;
        public string name;
        public string val;
    }
}
