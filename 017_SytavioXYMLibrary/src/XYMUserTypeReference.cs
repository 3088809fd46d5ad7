/*
 * Refers to a user-defined type by source file and type name, both serialized as XML attributes,
 * and resolves it lazily against the owner document's user type collection. The UserDefinedType
 * getter calls whichever lookup delegate is current. That delegate starts as the document lookup
 * and switches to a cached result after the first successful lookup, so later reads skip the
 * collection. Runtime instance creation is forwarded to the resolved type.
 */
using Sytavio.XYMLibrary.Runtime;

namespace Sytavio.XYMLibrary
{
    /// <summary>
    /// Define a user type from an external module
    /// </summary>
    [System.Serializable()]
    public class XYMUserTypeReference : XYMVariableDefinitionItem
    {
        internal const string XML_NAME = "UserTypeReference";

        private delegate XYMBaseTypeDefinition VariableDefinitionItemDelegate();

        private string m_ownerSourceFile;
        /// <summary>
        /// It could be an alias, or a real file name
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "ownerSourceFile")]
        public string OwnerSourceFile
        {
            get
            {
                return m_ownerSourceFile;
            }
            set
            {
                m_ownerSourceFile = value;
            }
        }

        private string m_xymTypeName;
        [System.Xml.Serialization.XmlAttribute(AttributeName = "xymTypeName")]
        public string XymTypeName
        {
            get
            {
                return m_xymTypeName;
            }
            set
            {
                m_xymTypeName = value;
            }
        }

        private XYMBaseTypeDefinition m_cachedVariableDefinitionItem;
        /// <summary>
        /// Holds GetFromDocument until a lookup succeeds and GetFromInternalCache afterwards; a
        /// failed lookup leaves it unchanged, so the next read tries again.
        /// </summary>
        private VariableDefinitionItemDelegate m_variableDefinitionItemGetter;
        [System.Xml.Serialization.XmlIgnore]
        public XYMBaseTypeDefinition UserDefinedType
        {
            get
            {
                return m_variableDefinitionItemGetter();
            }
        }

        public XYMUserTypeReference()
        {
            m_variableDefinitionItemGetter = GetFromDocument;
        }

        private XYMBaseTypeDefinition GetFromDocument()
        {
            XYMBaseTypeDefinition ret = null;
            // Without an owner document or a user type collection the result is null, nothing is
            // cached, and the next read retries.
            if (OwnerDocument != null && OwnerDocument.UserTypeCollection != null)
            {
                ret = OwnerDocument.UserTypeCollection.GetItem(OwnerSourceFile, XymTypeName);
                if (ret != null)
                {
                    m_cachedVariableDefinitionItem = ret;
                    // From here on the cached type is returned even if OwnerSourceFile or
                    // XymTypeName change later.
                    m_variableDefinitionItemGetter = GetFromInternalCache;
                }
            }
            return ret;
        }

        private XYMBaseTypeDefinition GetFromInternalCache()
        {
            return m_cachedVariableDefinitionItem;
        }

        internal override BaseRuntimeInstance CreateRealInstance(XYMDocument ownerDocument, XYMBaseNamedInstance xymInstance, string ownerSourceFile, BaseRuntimeInstance parent)
        {
            // Requires the reference to resolve, so UserDefinedType must be non-null at this
            // point.
            return UserDefinedType.CreateRealInstance(ownerDocument, xymInstance, ownerSourceFile, parent);
        }
    }
}
