/*
 * Base for type entities that create the runtime instance for a declared instance.
 */
namespace Sytavio.XYMLibrary
{
	public abstract class XYMBaseTypeEntity : XYMBaseEntity
	{
		internal abstract Runtime.BaseRuntimeInstance CreateRealInstance(XYMDocument ownerDocument, XYMBaseNamedInstance xymInstance, string ownerSourceFile, Runtime.BaseRuntimeInstance parent);
	}
}
