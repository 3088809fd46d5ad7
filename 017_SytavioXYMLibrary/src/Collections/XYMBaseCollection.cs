/*
 * Keeps document entities of one type in an ordered list, attached to the same document and parent
 * as the collection itself. InsertItem and SetItem hand each incoming item the collection's
 * OwnerDocument and ParentEntity. SetItem, RemoveItem and ClearItems set both to null on each
 * outgoing item first. When the collection is reattached, the new document or parent is pushed
 * down to all current items. Items therefore report the entity that holds the collection as their
 * parent, not the collection.
 */
using System;
using System.Collections.ObjectModel;
using Sytavio.XYMLibrary.Collections;

namespace Sytavio.XYMLibrary.Collections
{
    [Serializable]
    public class XYMBaseCollection<TItem> : Collection<TItem>, IXYMDocumentDescendant where TItem : XYMBaseEntity
    {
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

        private void SetChildItemOwnerDocument(TItem item)
        {
            item.SetOwnerDocument(this.OwnerDocument);
        }

        private void SetChildItemParentEntity(TItem item)
        {
            item.SetParentEntity(this.ParentEntity);
        }

        protected internal virtual void SetOwnerDocument(XYMDocument document)
        {
            // Reassigning the same document does nothing, so repeated calls do not walk the items
            // again.
            if (this.OwnerDocument != document)
            {
                this.OwnerDocument = document;
                foreach (TItem item in this)
                {
                    SetChildItemOwnerDocument(item);
                }
            }
        }

        protected internal virtual void SetParentEntity(IXYMDocumentDescendant parent)
        {
            if (this.ParentEntity != parent)
            {
                this.ParentEntity = parent;
                // Each item gets the collection's own parent, the same parent InsertItem hands
                // to newly inserted items.
                foreach (TItem item in this)
                {
                    SetChildItemParentEntity(item);
                }
            }
        }

        /// <summary>
        /// The base insert runs first, so an item is attached only once it is actually in the list.
        /// </summary>
        protected override void InsertItem(int index, TItem item)
        {
            base.InsertItem(index, item);

            item.SetOwnerDocument(this.OwnerDocument);
            item.SetParentEntity(this.ParentEntity);
        }

        protected override void SetItem(int index, TItem item)
        {
            // The outgoing item is detached before it is replaced, so it stops reporting this
            // collection's document and parent.
            this[index].SetOwnerDocument(null);
            this[index].SetParentEntity(null);
            base.SetItem(index, item);
            item.SetOwnerDocument(this.OwnerDocument);
            item.SetParentEntity(this.ParentEntity);
        }

        protected override void ClearItems()
        {
            foreach (TItem item in this)
            {
                item.SetOwnerDocument(null);
                item.SetParentEntity(null);
            }
            base.ClearItems();
        }

        protected override void RemoveItem(int index)
        {
            // The finally still performs the base removal if detaching the item throws.
            try
            {
                TItem item = this[index];
                item.SetOwnerDocument(null);
                item.SetParentEntity(null);
            }
            finally
            {
                base.RemoveItem(index);
            }
        }

        #region IXYMDocumentDescendant Members


        /// <summary>
        /// Interface calls are routed to the virtual methods, so overrides in derived collections
        /// also apply here.
        /// </summary>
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
