/*
 * Signedness options, each tagged with a lowercase Description text; Compilerdefault is the zero
 * value.
 */
using System.ComponentModel;

namespace Sytavio.Libraries.Symbol.Common
{   
	public enum Variant
	{
		[Description("default")] Compilerdefault,
		[Description("signed")]  Signed,
		[Description("unsigned")] Unsigned
    };//Variant
}
