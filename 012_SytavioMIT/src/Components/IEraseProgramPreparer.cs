namespace Sytavio.MIT.Components
{
    using Sytavio.MIT.Algorithms.Base.Daas;
    using Interfaces.Utilities;

    /// <summary>
    /// Start and End bracket an erase or program sequence.
    /// </summary>
    public interface IEraseProgramPreparer
    {
        void Start();

        void End();
    }
}
