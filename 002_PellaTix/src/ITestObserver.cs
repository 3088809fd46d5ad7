/*
 * Defines an observer that can be told to cancel a test.
 */
namespace PellaTix
{
    public interface ITestObserver
    {
        void Cancel(bool cancelPending);
    }
}
