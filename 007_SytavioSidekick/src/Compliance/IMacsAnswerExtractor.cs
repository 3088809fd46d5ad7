/*
 * Filters MACS messages by opcode, and gives the expected contents as a string for an opcode, a
 * displacement and a message body.
 */
using Sytavio.RENBETIX.Macs;

namespace Sytavio.Sidekick.Compliance
{
    interface IMacsAnswerExtractor
    {
        cMACSMessage[] Extract(byte messageOpCode, cMACSMessage[] messages);

        string GetExpectedContents(byte messageOpCode, int displacement, byte[] messageBody);
    }
}
