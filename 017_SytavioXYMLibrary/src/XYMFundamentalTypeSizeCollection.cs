/*
 * Fundamental type sizes keyed by name. An entry without a name waits among the pending items
 * until a lookup by its later name finds it. GetItem returns null when nothing matches, and
 * duplicate names throw on insert.
 */
using System;
using Sytavio.XYMLibrary.Collections;

namespace Sytavio.XYMLibrary
{
	[Serializable]
	public class XYMFundamentalTypeSizeCollection : XYMKeyBaseCollection<string, XYMFundamentalTypeSize>
	{
		protected override string GetKeyValue(XYMFundamentalTypeSize item)
		{
			return item.Name;
		}

		protected override bool IsComplete(XYMFundamentalTypeSize item)
		{
			return !string.IsNullOrEmpty(item.Name);
		}

		protected override bool IsItemDescribedByKey(XYMFundamentalTypeSize incompleteItem, string candidateKey)
		{
			return GetKeyValue(incompleteItem) == candidateKey;
		}

		public XYMFundamentalTypeSize GetItem(string typeName)
		{
			return GetItemFromKey(typeName);
		}
	}
}
