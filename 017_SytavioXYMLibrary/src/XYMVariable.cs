/*
 * XML-described variable that pairs a type definition with framework meta property references. It
 * builds a runtime node through the definition's Item with no parent, so that node owns its byte
 * buffer. Because the node is backed by this variable, its metadata is processed from
 * FwMetaPropertyRefCollection. XYMVirtualVariable is a variable tied to a document from
 * construction.
 */
using System;
using System.Xml.Serialization;
using Sytavio.XYMLibrary.Runtime;

namespace Sytavio.XYMLibrary
{
    [Serializable]
    public class XYMVariable : XYMBaseInstanceGroupItem, IXYMEntityWithTypeDefinition
    {
        internal const string XML_NAME = "Variable";

        #region Constructors

        /// <summary>
        /// Both child objects exist from construction and are assigned through the property setters
        /// rather than the fields.
        /// </summary>
        public XYMVariable()
        {
            this.VariableDefinition = new XYMVariableDefinition();
            this.FwMetaPropertyRefCollection = new XYMFwMetaPropertyRefCollection();
        }

        #endregion

        #region Fields

        private XYMVariableDefinition m_variableDefinition;
        private XYMFwMetaPropertyRefCollection m_fwMetaPropertyRefCollection;

        #endregion

        #region Properties

        public XYMVariableDefinition VariableDefinition
        {
            get { return this.m_variableDefinition; }
            set
            {
                this.m_variableDefinition = XYMDocument.Set<XYMVariableDefinition>(this.m_variableDefinition, value, this.OwnerDocument, this);
            }
        }

        [XmlArrayItem("FwMetaPropertyRef", typeof(XYMFwMetaPropertyRef))]
        public XYMFwMetaPropertyRefCollection FwMetaPropertyRefCollection
        {
            get
            {
                return this.m_fwMetaPropertyRefCollection;
            }
            set
            {
                this.m_fwMetaPropertyRefCollection = XYMDocument.Set<XYMFwMetaPropertyRefCollection>(this.m_fwMetaPropertyRefCollection, value, this.OwnerDocument, this);
            }
        }

        #endregion
        /// <summary>
        /// Passes this variable as the describing instance and null as parent, making the result an
        /// owning root node.
        /// </summary>
        internal override BaseRuntimeInstance CreateRealInstance(XYMDocument ownerDocument, string ownerSourceFile)
        {
            return this.VariableDefinition.Item.CreateRealInstance(ownerDocument, this, ownerSourceFile, null);
        }
    }

    /// <summary>
    /// This class represents the virtual variables.
    /// </summary>
    public class XYMVirtualVariable : XYMVariable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XYMVirtualVariable"/> class.
        /// </summary>
        public XYMVirtualVariable(XYMDocument owner)
        {
            // Attaches the document at construction, so the owner-document check in
            // CreateRealInstance passes; a parent XYMInstanceGroup is still required.
            base.SetOwnerDocument(owner);
        }
    }
}
