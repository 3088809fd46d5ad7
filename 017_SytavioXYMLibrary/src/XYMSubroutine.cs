/*
 * Serializable subroutine type definition that holds a routine signature; creating a runtime
 * instance from it yields a RuntimeSubroutine bound to this definition.
 */
using Sytavio.XYMLibrary.Runtime;

namespace Sytavio.XYMLibrary
{
    [System.Serializable()]
    public class XYMSubroutine : XYMBaseTypeDefinition
    {
        internal const string XML_NAME = "Subroutine";

        private XYMRoutineSignature m_signature;

        public XYMRoutineSignature Signature
        {
            get
            {
                return m_signature;
            }
            set
            {
                m_signature = XYMDocument.Set(m_signature, value, OwnerDocument, this);
            }
        }

        public XYMSubroutine()
        {
            // Assigns through the property rather than the field, so even the first signature
            // passes through XYMDocument.Set with this entity as parent.
            Signature = new XYMRoutineSignature();
        }

        internal override BaseRuntimeInstance CreateRealInstance(XYMDocument ownerDocument, XYMBaseNamedInstance xymInstance, string ownerSourceFile, BaseRuntimeInstance parent)
        {
            return new RuntimeSubroutine(ownerDocument, xymInstance, ownerSourceFile, parent, this);
        }
    }
}
