/*
 * Base of the document's entity tree: each entity knows its owner document and parent, and keeps a
 * list of registered child descendants. Setting a document passes the same document down to every
 * child. Setting a parent makes this entity the children's parent, or null when the entity itself
 * is detached. Children join and leave the list through Add and Remove.
 */
using System;
using System.Collections.Generic;
using Sytavio.XYMLibrary.Collections;

namespace Sytavio.XYMLibrary
{
    [Serializable]
    public abstract class XYMBaseEntity : IXYMDocumentDescendant
    {
        #region Constructors

        protected XYMBaseEntity()
        {
            this.m_childProperties = new List<IXYMDocumentDescendant>();
        }
        #endregion

        #region Fields

        private List<IXYMDocumentDescendant> m_childProperties;

        #endregion

        #region Properties

        internal XYMDocument OwnerDocument
        {
            get;
            private set;
        }

        internal IXYMDocumentDescendant ParentEntity
        {
            get;
            private set;
        }

        #endregion

        #region Methods

        internal void Add(IXYMDocumentDescendant item)
        {
            this.m_childProperties.Add(item);
        }

        internal void Remove(IXYMDocumentDescendant item)
        {
            this.m_childProperties.Remove(item);
        }

        /// <summary>
        /// The equality check skips the walk when the document is unchanged, which also ends the
        /// recursion at children already on that document.
        /// </summary>
        protected internal void SetOwnerDocument(XYMDocument document)
        {
            if (this.OwnerDocument != document)
            {
                this.OwnerDocument = document;
                foreach (IXYMDocumentDescendant item in this.m_childProperties)
                {
                    item.SetOwnerDocument(document);
                }
            }
        }

        protected internal void SetParentEntity(IXYMDocumentDescendant parent)
        {
            if (this.ParentEntity != parent)
            {
                this.ParentEntity = parent;
                foreach (IXYMDocumentDescendant item in this.m_childProperties)
                {
                    // Children are told this entity is their parent, not this entity's own parent;
                    // a null parent detaches them as well.
                    item.SetParentEntity((parent == null) ? null : this);
                }
            }
        }

        #endregion

        #region IXYMDocumentDescendant Members


        void IXYMDocumentDescendant.SetOwnerDocument(XYMDocument document)
        {
            SetOwnerDocument(document);
        }

        void IXYMDocumentDescendant.SetParentEntity(IXYMDocumentDescendant parentEntity)
        {
            SetParentEntity(parentEntity);
        }

        #endregion
    }
}
