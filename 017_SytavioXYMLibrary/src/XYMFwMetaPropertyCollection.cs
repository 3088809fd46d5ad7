/*
 * Meta property definitions keyed by integer id. An item is complete only once its Id has been
 * assigned; others wait among the pending items, and GetItem returns null when nothing matches.
 */
using System;
using Sytavio.XYMLibrary.Collections;

namespace Sytavio.XYMLibrary
{
	[Serializable]
	public class XYMFwMetaPropertyCollection : XYMKeyBaseCollection<int, XYMFwBaseMetaProperty>
	{
		protected override int GetKeyValue(XYMFwBaseMetaProperty item)
		{
			return item.Id;
		}

		protected override bool IsComplete(XYMFwBaseMetaProperty item)
		{
			return item.IsIdInitialized;
		}

		protected override bool IsItemDescribedByKey(XYMFwBaseMetaProperty incompleteItem, int candidateKey)
		{
			return GetKeyValue(incompleteItem) == candidateKey;
		}

		public XYMFwBaseMetaProperty GetItem(int id)
		{
			return GetItemFromKey(id);
		}
	}
}
