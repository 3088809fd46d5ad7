/*
 * Holds a configuration, section and option together with the value expected for it.
 */
namespace PellaTix
{
    class UciSettings
    {
        public string Configuration { get; set; }
        public string Section { get; set; }
        public string Option { get; set; }
        public string ExpectedValue { get; set; }
    }
}
