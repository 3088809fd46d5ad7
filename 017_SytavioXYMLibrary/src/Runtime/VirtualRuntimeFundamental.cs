using Sytavio.XYMLibrary.Collections;

namespace Sytavio.XYMLibrary.Runtime
{
	public class VirtualRuntimeFundamental: RuntimeFundamental
	{
		//Aggiunto cast per il parametro Item e potenziale null. Ok, non riesco a trovare un altro modo migliore
		internal VirtualRuntimeFundamental(XYMDocument ownerDocument, XYMVariable xymInstance)
			: base(ownerDocument, xymInstance, string.Empty, null, xymInstance.VariableDefinition.Item as XYMFundamental)
		{
		}
	}
}
