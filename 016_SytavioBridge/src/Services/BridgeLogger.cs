/*
 * Turns formatted log messages into protocol status events. Setup creates a private translator and
 * registers it with the given protocol. Each Log call then formats its text and raises
 * ProtocolStatusEvent through that translator, with zero addresses and baud rate. Before Setup,
 * Log does nothing.
 */
using Sytavio.Bridge.Protocols;
using Sytavio.Bridge.Utilities;

namespace Sytavio.Bridge.Services
{
    using Interfaces;

    internal class BridgeLogger : IBridgeLogger
    {
        private class SimpleEvemtTranslator : IProgrammingEventTranslator
        {
            public event AbstractProtocol.ProtocolStatusEventHandler ProtocolStatusEvent;

            public void SendEvent(string description, int percentage)
            {
                // With no subscribers the event is skipped, and no args object is built.
                if (ProtocolStatusEvent != null)
                {
                    var args = new ProtocolEventArgs(
                        description,
                        percentage,
                        0,
                        0,
                        0,
                        0);
                    ProtocolStatusEvent(this, args);
                }
            }
        }

        private AbstractProtocol Protocol { get; set; }

        private SimpleEvemtTranslator EventTranslator { get; set; }

        public void Setup(AbstractProtocol protocol)
        {
            EventTranslator = new SimpleEvemtTranslator();
            Protocol = protocol;
            Protocol.RegisterEventTranslator(EventTranslator);
        }

        public void Log(int percentage, string format, params object[] pars)
        {
            if (EventTranslator != null)
            {
                EventTranslator.SendEvent(
                    string.Format(format, pars),
                    percentage
                    );
            }
        }

        public void Log(string format, params object[] pars)
        {
            // Messages without an explicit percentage report 0.
            Log(0, format, pars);
        }
    }
}
