using Sytavio.XYMLibrary.Collections;
using System;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// Classe que descreve uma coleção de instâncias de <see cref="XYMSegment"/>.
	/// </summary>
	[Serializable]
	public class XYMSegmentCollection : XYMKeyBaseCollection<string, XYMSegment>
	{
		#region XYMKeyBaseCollection Members

		/// <summary>
		/// Returns the item's name
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		protected override string GetKeyValue(XYMSegment item)
		{
			return item.Name;
		}

		/// <summary>
		/// Determina se o item está completo.
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		protected override bool IsComplete(XYMSegment item)
		{
			// Returns true only when Name is not empty, matching the "not empty" tests
			// used by the other keyed collections.
			return !string.IsNullOrEmpty(item.Name);
		}

		/// <summary>
		/// Verifica se o item em questão é o correspondente a chave passada como parâmetro.
		/// </summary>
		/// <param name="incompleteItem"></param>
		/// <param name="candidateKey"></param>
		/// <returns></returns>
		protected override bool IsItemDescribedByKey(XYMSegment incompleteItem, string candidateKey)
		{
			return GetKeyValue(incompleteItem) == candidateKey;
		}

		#endregion
	}
}
