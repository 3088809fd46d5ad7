using Sytavio.XYMLibrary.Collections;
using System;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// This class describes a colleciton of <see cref="XYMBaseInstanceGroupItem"/> instances.
	/// </summary>
	[Serializable]
	public class XYMBaseInstanceGroupItemCollection : XYMBaseCollection<XYMBaseInstanceGroupItem>
	{
		#region XYMBaseCollection Members

		/// <summary>
		/// Inserts the item and increments the instance count of the owner document.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="item"></param>
		protected override void InsertItem(int index, XYMBaseInstanceGroupItem item)
		{
			// Each insert or remove keeps the owner document's InstanceCount in step, but only
			// while a document is attached.
			base.InsertItem(index, item);

			if (OwnerDocument != null)
			{
				OwnerDocument.InstanceCount++;
			}
		}

		/// <summary>
		/// Determina o comportamento a ser adotado em caso de remoção de item.
		/// </summary>
		/// <param name="index"></param>
		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);

			if (OwnerDocument != null)
			{
				OwnerDocument.InstanceCount--;
			}
		}

		/// <summary>
		/// Seta o documento ao qual esta coleção pertence. Aplicável apenas à itens que possam ser associados à um documento (instances de <see cref="XYMBaseInstance"/>). Este método não faz nada nos demais itens.
		/// </summary>
		/// <param name="document"></param>
		protected internal override void SetOwnerDocument(XYMDocument document)
		{
			// On detach the whole count is subtracted before the base clears the owner. On attach
			// it is added afterwards, so moving a collection keeps the totals balanced.
			if (document == null && OwnerDocument != null)
			{
				OwnerDocument.InstanceCount -= Count;
			}

			base.SetOwnerDocument(document);

			if (document != null)
			{
				document.InstanceCount += Count;
			}
		}

		#endregion
	}
}
