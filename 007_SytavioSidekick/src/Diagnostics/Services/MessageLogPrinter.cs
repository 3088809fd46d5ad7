/*
 * Builds a text dump of every message the logger holds, one line each. Each line shows the
 * timestamp, a vertical bar, and the message rendered by the pretty printer in tabular style.
 * Order follows whatever the logger returns. With no logged messages the result is an empty
 * string.
 */
using System.Collections.Generic;
using System.Text;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using Unity;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
using Sytavio.Sidekick.Diagnostics.Utilities;
using Sytavio.Sidekick.Diagnostics.Protocols;

namespace Sytavio.Sidekick.Diagnostics.Services
{
    public class MessageLogPrinter : IMessageLogPrinter
    {
        [Dependency]
        public IMessageLogger Logger { get; set; }

        [Dependency]
        public IMessagePrettyPrinter Printer { get; set; }

        #region IMessageLogPrinter Members

        public string PrintLoggedMessages()
        {
            StringBuilder s = new StringBuilder();

            IEnumerable<TimestampedMessage> messages = Logger.GetLoggedMessages();

            foreach (var message in messages)
            {
                s.AppendFormat("{0} | {1}", message.Time, Printer.Print(message.Message, PrintStyle.Tabular));
                s.AppendLine();
            }
            return s.ToString();
        }

        #endregion
    }
}
