/*
 * Declares a factory with a Setup call and a generic GetInstance that returns a value of the
 * requested type T.
 */
namespace Sytavio.Sidekick.Diagnostics.Interfaces
{
    public interface IObjectFactory
    {
        void Setup();

        T GetInstance<T>();
    }
}
