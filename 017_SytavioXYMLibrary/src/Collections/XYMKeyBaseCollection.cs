/*
 * Keeps a key-to-item dictionary next to the ordered list of the base collection so items can be
 * found by key. An item whose key is not yet usable goes into a pending list instead. A lookup by
 * key checks the dictionary first, then scans the pending items and moves a match into the
 * dictionary. The insert, set, remove and clear overrides keep both structures in step with the
 * list. Subclasses supply the key extraction, the completeness test and the key match.
 */
using System;
using System.Collections.Generic;

namespace Sytavio.XYMLibrary.Collections
{

	[Serializable]
	public abstract class XYMKeyBaseCollection<TKey, TItem> : XYMBaseCollection<TItem>
		where TItem : XYMBaseEntity
	{
		/// <summary>
		/// Holds complete items only; Dictionary.Add throws when a second complete item brings a
		/// key that is already registered.
		/// </summary>
		private Dictionary<TKey, TItem> m_key_vs_item;
		private List<TItem> m_itemsLimbo;

		protected XYMKeyBaseCollection()
		{
			m_key_vs_item = new Dictionary<TKey, TItem>();
			m_itemsLimbo = new List<TItem>();
		}

		private void RegisterItemWithKey(TItem item, TKey key)
		{
			m_key_vs_item.Add(key, item);
		}

		/// <summary>
		/// Returns the first pending item that matches the key, or false and default when none
		/// does, and takes it out of the pending list so the caller can register it.
		/// </summary>
		private bool GetIncompleteItem(out TItem foundItem, TKey key)
		{
			bool itemFound = false;
			foundItem = default(TItem);

			foreach (TItem t in m_itemsLimbo)
			{
				if (itemFound = IsItemDescribedByKey(t, key))
				{
					foundItem = t;
					break;
				}
			}

			//Si el item incompleto se corresponde con la llave, lo quitamos de la pool de items incompletos
			if (itemFound)
			{
				// The removal waits until after the loop, because changing a List inside its own
				// foreach throws.
				m_itemsLimbo.Remove(foundItem);
			}

			return itemFound;
		}

		protected abstract TKey GetKeyValue(TItem item);
		protected abstract Boolean IsComplete(TItem item);
		protected abstract Boolean IsItemDescribedByKey(TItem incompleteItem, TKey candidateKey);

		/// <summary>
		/// Returns default (null for reference items) when nothing matches. For example, an entry
		/// inserted without a name and named later is found here among the pending items on its
		/// first lookup, and from then on is served by the dictionary.
		/// </summary>
		protected TItem GetItemFromKey(TKey key)
		{
			TItem item = default(TItem);

			if (m_key_vs_item.ContainsKey(key))
			{
				item = m_key_vs_item[key];
			}
			else if (GetIncompleteItem(out item, key))
			{
				RegisterItemWithKey(item, key);
			}

			return item;
		}

		protected override void InsertItem(int index, TItem item)
		{
			base.InsertItem(index, item);

			if (IsComplete(item))
			{
				TKey key = GetKeyValue(item);
				this.RegisterItemWithKey(item, key);
			}
			else
			{
				m_itemsLimbo.Add(item);
			}
		}

		protected override void RemoveItem(int index)
		{
			try
			{
				// The item is read before base.RemoveItem shifts the indexes.
				TItem item = this[index];
				TKey keyValue = GetKeyValue(item);

				//Remove from dictionary by keys
				if (keyValue != null && m_key_vs_item.ContainsKey(keyValue))
				{
					m_key_vs_item.Remove(keyValue);
				}

				//Remove from incomplete items
				if (m_itemsLimbo.Contains(item))
				{
					m_itemsLimbo.Remove(item);
				}
			}
			finally
			{
				// Runs in finally, so the list entry is removed even if GetKeyValue throws.
				base.RemoveItem(index);
			}
		}

		protected override void SetItem(int index, TItem item)
		{
			TItem oldItem = this[index];
			TKey oldKey = GetKeyValue(oldItem);

			if (oldKey != null && m_key_vs_item.ContainsKey(oldKey))
			{
				m_key_vs_item.Remove(oldKey);
			}
			m_itemsLimbo.Remove(oldItem);

			base.SetItem(index, item);

			if (IsComplete(item))
			{
				this.RegisterItemWithKey(item, GetKeyValue(item));
			}
			else
			{
				m_itemsLimbo.Add(item);
			}
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			m_key_vs_item.Clear();
			m_itemsLimbo.Clear();
		}

		public Boolean Contains(TKey key)
		{
			// Goes through GetItemFromKey, so calling Contains can promote a pending item into the
			// dictionary.
			return (null != GetItemFromKey(key));
		}
	}
}
