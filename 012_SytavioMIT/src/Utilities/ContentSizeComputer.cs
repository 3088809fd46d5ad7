/*
 * Counts the bytes whose value is exactly 0x01 across the FillBuffer of every ContentAndType
 * passed in. Other byte values are ignored, and an empty array gives 0.
 */
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.MIT.Interfaces.Advanced;

namespace Sytavio.MIT.Utilities
{
	public class ContentSizeComputer : IContentSizeComputer
	{
		public uint Compute (ContentAndType[] contents)
		{
			uint content_size = 0;
			
			foreach (ContentAndType content_and_type in contents)
			{
				foreach (byte image_byte in content_and_type.Contents.FillBuffer)
				{
					if (image_byte == 0x01)
					{
						content_size++;
					}
				}
			}
			
			return content_size;
		}
	}
}
