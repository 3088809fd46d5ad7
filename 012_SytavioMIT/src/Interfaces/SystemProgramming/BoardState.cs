/*
 * Six states declared from Waiting to Failed, so their underlying values run 0 to 5.
 */
namespace Sytavio.MIT.Interfaces.SystemProgramming {

    public enum BoardState {

        Waiting,

        Running,

        Succeded,

        Cancelled,

        Skipped,

        Failed
    }
}
