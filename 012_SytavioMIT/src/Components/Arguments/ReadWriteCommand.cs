/*
 * Holds one memory read or write request; the size constructor leaves Content null, and the
 * content constructor leaves Size at zero.
 */
namespace Sytavio.MIT.Components.Arguments
{
	public class ReadWriteCommand
	{
		public uint Address;
		public ushort Size;
		public byte[] Content;
		
		public ReadWriteCommand (uint address, ushort size)
		{
			Address = address;
			Size = size;
		}
		
		public ReadWriteCommand (uint address, byte[] content)
		{
			Address = address;
			Content = content;
		}
	}
}
