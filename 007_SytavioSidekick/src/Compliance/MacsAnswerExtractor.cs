/*
 * Filters received MACS messages down to answers for a given opcode and turns a matching answer's
 * payload into readable text through the injected ByteTranslator. Both public methods use one
 * check: the body is longer than two bytes, its first byte equals the opcode and its second byte
 * equals 3.
 */
using System.Linq;
using Sytavio.RENBETIX.Macs;
using Unity;

namespace Sytavio.Sidekick.Compliance
{
    internal class MacsAnswerExtractor : IMacsAnswerExtractor
    {
        [Dependency]
        public IByteTranslator ByteTranslator { get; set; }

        #region IMacsAnswerExtractor

        public cMACSMessage[] Extract(byte messageOpCode, cMACSMessage[] messages)
        {
            // Only messages in the RC_RX_MSG_REC state are considered.
            return messages.Where((m) => m.Status == RxParallelQueueItemState.RC_RX_MSG_REC && CheckCorrectAnswer(messageOpCode, m.Body)).ToArray();
        }

        public string GetExpectedContents(byte messageOpCode, int displacement, byte[] messageBody)
        {
            // A non-matching body yields null; a displacement of 2 skips the opcode byte and the 3
            // byte.
            return CheckCorrectAnswer(messageOpCode, messageBody) ? ByteTranslator.GetAsciiInterpretation(messageBody.Skip(displacement).ToArray()) : null;
        }

        private bool CheckCorrectAnswer(byte opCode, byte[] messageBody)
        {
            return messageBody.Length > 2 && messageBody[0] == opCode && messageBody[1] == 3;
        }

        #endregion
    }
}
