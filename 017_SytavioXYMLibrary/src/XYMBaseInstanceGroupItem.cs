/*
 * Top-level item of an instance group, carrying static, address, extern and segment values
 * serialized as XML attributes. Its Address becomes the absolute address of the runtime node built
 * from it, with a location of 0. CreateRealInstance checks that the item is attached, then lets
 * the subclass build the node with the group's source file.
 */
using System;
using System.Xml.Serialization;
using Sytavio.XYMLibrary.Runtime;

namespace Sytavio.XYMLibrary
{
    [Serializable]
    public abstract class XYMBaseInstanceGroupItem : XYMBaseNamedInstance
    {

        #region Constructors

        protected XYMBaseInstanceGroupItem()
        {
        }
        #endregion

        #region Fields

        private bool m_isStatic;
        private long m_rawAddress;

        #endregion

        #region Properties

        [XmlAttribute(AttributeName = "isStatic")]
        public bool IsStatic
        {
            get { return this.m_isStatic; }
            set { this.m_isStatic = value; }
        }

        [XmlAttribute(AttributeName = "address")]
        public long Address
        {
            get { return this.m_rawAddress; }
            set { this.m_rawAddress = value; }
        }

        [XmlAttribute(AttributeName = "isExtern")]
        public bool IsExtern
        {
            get;
            set;
        }

        [XmlAttribute(AttributeName = "segment")]
        public string Segment
        {
            get;
            set;
        }

        #endregion

        #region Methods

        internal abstract BaseRuntimeInstance CreateRealInstance(XYMDocument ownerDocument, string ownerSourceFile);

        /// <summary>
        /// Each check throws XYMException. The item must have an owner document, and its parent
        /// entity must be an XYMInstanceGroup, whose OwnerSourceFile is passed on.
        /// </summary>
        public BaseRuntimeInstance CreateRealInstance()
        {
            if (this.OwnerDocument == null)
            {
                throw new XYMException("It is not possible to detect a valid owner document definition.");
            }

            XYMInstanceGroup parent = this.ParentEntity as XYMInstanceGroup;
            if (parent == null)
            {
                throw new XYMException("It is not possible to detect current parent instance group definition.");
            }

            return this.CreateRealInstance(this.OwnerDocument, parent.OwnerSourceFile);
        }


        #endregion
    }
}
