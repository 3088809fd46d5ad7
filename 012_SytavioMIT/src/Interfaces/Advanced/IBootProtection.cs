/*
 * Exposes a single parameterless Execute that returns nothing.
 */
namespace Sytavio.MIT.Interfaces.Advanced
{
    public interface IBootProtection
    {
        void Execute ();
        
    }
}
