/*
 * Brackets an erase or program sequence with a Start call and an End call.
 */
namespace Sytavio.MIT.Components
{
    using Interfaces.Utilities;

    public interface IEraseProgramPreparer
    {
        void Start();

        void End();
    }
}
