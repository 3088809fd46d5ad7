/*
 * ReportProgress takes one ProgressReport and returns nothing.
 */
namespace Sytavio.MIT.Interfaces.SystemProgramming {

    public interface IProgressListener {

        void ReportProgress (ProgressReport report);
    }
}
