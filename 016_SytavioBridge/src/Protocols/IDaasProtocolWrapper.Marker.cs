/*
 * Declares an empty IDaasProtocolWrapper interface in this protocols namespace.
 */
namespace Sytavio.Bridge.Protocols
{
	public interface IDaasProtocolWrapper
	{
	}
}
