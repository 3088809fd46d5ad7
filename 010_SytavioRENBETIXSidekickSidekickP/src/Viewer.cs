/*
 * Declares an empty class whose constructor does nothing.
 */
namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    class Viewer
    {
        public Viewer()
        {
        }
    }
}
