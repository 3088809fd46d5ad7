/*
 * Serializable variable definition that holds one item, which XML serialization writes as a
 * UserTypeReference, Fundamental or PointerTo element depending on the item's runtime type.
 */
using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
    /// <summary>
    /// Variable definition type
    /// </summary>
    [Serializable()]
    public class XYMVariableDefinition : XYMBaseEntity
    {
        [NonSerialized()]
        private XYMVariableDefinitionItem m_item;

        [XmlElement("UserTypeReference", typeof(XYMUserTypeReference))]
        [XmlElement("Fundamental", typeof(XYMFundamental))]
        [XmlElement("PointerTo", typeof(XYMPointerTo))]
        public XYMVariableDefinitionItem Item
        {
            get
            {
                return m_item;
            }
            set
            {
                // Routed through XYMDocument.Set with the owner document and this definition as
                // parent, the same way other entity properties are assigned.
                m_item = XYMDocument.Set(m_item, value, OwnerDocument, this);
            }
        }
    }
}
