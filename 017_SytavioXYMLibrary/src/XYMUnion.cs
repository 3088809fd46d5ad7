/*
 * Serializable union type that inherits its member handling from XYMTypeWithMembers; creating a
 * runtime instance passes the document, instance, source file and parent to a new RuntimeUnion.
 */
using Sytavio.XYMLibrary.Runtime;

namespace Sytavio.XYMLibrary
{
    [System.Serializable()]
    public class XYMUnion : XYMTypeWithMembers
    {
        internal const string XML_NAME = "Union";

        internal override BaseRuntimeInstance CreateRealInstance(XYMDocument ownerDocument, XYMBaseNamedInstance xymInstance, string ownerSourceFile, BaseRuntimeInstance parent)
        {
            return new RuntimeUnion(ownerDocument, xymInstance, ownerSourceFile, parent, this);
        }
    }
}
