/*
 * Pairs a data byte with a fill byte, with no logic.
 */
namespace Sytavio.MIT.Interfaces.Advanced
{
	public struct SectorLocationData
	{
		public SectorLocationData(byte data, byte fill)
		{
			this.data = data;
			this.fill = fill;
		}

		public byte data;
		public byte fill;
	}
}
