using qf4net;

namespace Sytavio.Sidekick.Compliance
{
    /// <summary>
    /// A state machine event that carries caller data in Info.
    /// </summary>
    public class Events : QEvent
    {
        public Events(int qSignal) : base(qSignal)
        {
        }

        public object Info { get; set; }
    }
}
