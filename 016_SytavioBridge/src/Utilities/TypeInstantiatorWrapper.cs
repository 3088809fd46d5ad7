using Sytavio.MIT.Components.DynamicLoading;

namespace Sytavio.Bridge.Utilities
{
	public partial class TypeInstantiatorWrapper : ITypeInstantiator
	{
	}
}
