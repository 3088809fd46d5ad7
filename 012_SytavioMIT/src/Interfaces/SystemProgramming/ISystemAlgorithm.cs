/*
 * Setup takes a system descriptor and an optional listener defaulting to null, while Execute and
 * Cancel take nothing.
 */
namespace Sytavio.MIT.Interfaces.SystemProgramming {

    public interface ISystemAlgorithm {

        void Setup (ISystemDescriptor spDescritor, IProgressListener progressListener = null);

        void Execute ();

        void Cancel ();
    }
}
