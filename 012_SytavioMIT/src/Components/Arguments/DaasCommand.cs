/*
 * Holds a one-byte command code and optional extra data bytes; the code-only constructor leaves
 * ExtraData null.
 */
namespace Sytavio.MIT.Components.Arguments
{
    public class DaasCommand
    {
        public byte Code;
        public byte[] ExtraData;

        public DaasCommand(byte code, byte[] extraData)
        {
            Code = code;

            ExtraData = extraData;
        }

        public DaasCommand(byte code)
        {
            Code = code;
        }
    }
}
