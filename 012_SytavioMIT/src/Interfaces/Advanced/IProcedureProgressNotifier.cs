/*
 * Setup takes a total size and NotifyAmount takes chunk sizes, while subscribers receive ushort
 * percentages through the ProgressPercentageEventHandler event.
 */
namespace Sytavio.MIT.Interfaces.Advanced {

    public delegate void ProgressPercentageEvent (ushort percentage);

    public interface IProcedureProgressNotifier {

        void Setup (uint total_size);

        void NotifyAmount (uint chunck_size);

        event ProgressPercentageEvent ProgressPercentageEventHandler;
    }
}
