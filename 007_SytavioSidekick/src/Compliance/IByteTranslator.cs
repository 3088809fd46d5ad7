/*
 * Renders a byte array as ASCII text or as a number string.
 */
using System;

namespace Sytavio.Sidekick.Compliance
{
    public interface IByteTranslator
    {
        String GetAsciiInterpretation(Byte[] bytes);
		String GetNumberInterpretation(Byte[] bytes);
    }
}
