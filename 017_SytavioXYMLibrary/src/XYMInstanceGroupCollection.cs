using Sytavio.XYMLibrary.Collections;
using System;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// This class describes a collection of instances of <see cref="XYMInstanceGroup"/> type.
	/// </summary>
	[Serializable]
	public class XYMInstanceGroupCollection : XYMKeyBaseCollection<string, XYMInstanceGroup>
	{
		#region XYMKeyBaseCollection Members

		/// <summary>
		/// Returns the instance group owner source file
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		protected override string GetKeyValue(XYMInstanceGroup item)
		{
			return item.OwnerSourceFile;
		}

		/// <summary>
		/// Determina se o item está completo.
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		protected override bool IsComplete(XYMInstanceGroup item)
		{
			return !string.IsNullOrEmpty(item.OwnerSourceFile);
		}

		/// <summary>
		/// Verifica se o item em questão é o correspondente a chave passada como parâmetro.
		/// </summary>
		/// <param name="incompleteItem"></param>
		/// <param name="candidateKey"></param>
		/// <returns></returns>
		protected override bool IsItemDescribedByKey(XYMInstanceGroup incompleteItem, string candidateKey)
		{
			return GetKeyValue(incompleteItem) == candidateKey;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Obtains an instance group that is defined in <paramref name="ownerSourceFile"/> source file..
		/// </summary>
		/// <param name="ownerSourceFile"></param>
		/// <returns></returns>
		public XYMInstanceGroup GetItem(string ownerSourceFile)
		{
			return GetItemFromKey(ownerSourceFile);
		}

		/// <summary>
		/// Obtains the <see cref="XYMVariable"/> that is at the <paramref name="address"/>.
		/// </summary>
		/// <param name="address"></param>
		/// <returns></returns>
		public XYMVariable GetVariableAtAddress(long address)
		{
			// Linear scan across every group; the first variable whose address matches exactly is
			// returned, and null if none does.
			XYMVariable found = null;
			XYMVariable currentVariableItem = null;
			bool exitCondition = false;

			foreach (XYMInstanceGroup instanceGroup in this)
			{
				foreach (XYMBaseInstanceGroupItem item in instanceGroup.Items)
				{
					currentVariableItem = item as XYMVariable;
					// Function items fail the cast and are never matched, even at the same
					// address.
					exitCondition = currentVariableItem != null && currentVariableItem.Address == address;

					if (exitCondition)
					{
						break;
					}
				}

				// The inner break only leaves the item loop, so this check is needed to stop the
				// outer loop as well.
				if (exitCondition)
				{
					found = currentVariableItem;
					break;
				}
			}

			return found;
		}

		#endregion
	}
}
