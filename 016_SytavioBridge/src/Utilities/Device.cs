/*
 * Lists device identifiers with implicit values counting from zero in declared order.
 */
namespace Sytavio.Bridge.Utilities
{
	public enum Device
	{
		MC68HC908GP32,
		MC68HC908AB32,
		MC68HC908EY16,
		MC68HC908EY16A,
		MC9S08AC60,
		MC9S08AW60, 
		MC9S08AW48, 
		MC9S08AW32,
		MC9S08AC32,
		MC9S08AC128,
		MC68HC908AZ60A,
		R5F21276,
		R5F21256,
		R5F21257,
		R5F212B8,
		R5F212BA,
		R5F21357,
		R5F21358,
		R5F21336,
		M25P80,
		/// <summary>
		/// Last member, so inserting devices above it changes its number.
		/// </summary>
		NOT_DEFINED
	}
}
