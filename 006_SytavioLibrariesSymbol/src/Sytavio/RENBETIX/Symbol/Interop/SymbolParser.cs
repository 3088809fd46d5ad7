/*
 * Parse result codes, with Failure at zero, and byte-order values.
 */
namespace Sytavio.RENBETIX.Symbol.Interop
{
	public enum SymbolResult
	{
		Failure
		, Success
		, UnknownFormat
		, CosmicFormat
		, IarFormat
		, ExtendedCosmicFormat
		, StructSuccess
		, XYMFormat = 10
	}

	public enum Endianness
	{
		None = 0
		, BigEndian
		, LittleEndian
	}
}
