/*
 * Relays an algorithm's ProgrammingEvent as a ProtocolStatusEvent. The constructor hooks the
 * algorithm's event by name through MethodCaller. Each event raised is copied field by field into
 * ProtocolEventArgs: description, percent done, start, end and current address, and baud rate. The
 * translator itself is the sender.
 */
using Sytavio.MIT.Components.DynamicLoading;
using Sytavio.MIT.Interfaces.Utilities;
using static Sytavio.MIT.Interfaces.Utilities.ProgrammingAlgorithmEvents;
using Sytavio.Bridge.Protocols;

namespace Sytavio.Bridge.Utilities
{
    public class ProgrammingEventTranslator : IProgrammingEventTranslator
    {
        public event AbstractProtocol.ProtocolStatusEventHandler ProtocolStatusEvent;

        public ProgrammingEventTranslator(object algorithm)
        {
            var algoCaller = new MethodCaller();
            algoCaller.HookEvent(algorithm, "ProgrammingEvent", new ProgrammingAlgorithmEventHandler(OnProgrammingAlgorithmEvent));
        }

        void OnProgrammingAlgorithmEvent(object sender, ProgrammingAlgorithmEventArgs e)
        {
            // An event raised while nothing subscribes to ProtocolStatusEvent is dropped.
            if (ProtocolStatusEvent != null)
            {
                var pe = new ProtocolEventArgs(e.Description, e.PercentDone, e.StartAddress, e.EndAddress, e.CurrentAddress, e.BaudRate);
                ProtocolStatusEvent(this, pe);
            }
        }
    }
}
