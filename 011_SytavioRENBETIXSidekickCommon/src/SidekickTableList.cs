using System;
using System.Collections.Generic;
using System.Collections;

namespace Sytavio.RENBETIX.Sidekick.Common
{
	/// <summary>
	/// A collection of SidekickTable items.
	/// </summary>
	public class SidekickTableList : CollectionBase
	{
		#region Variables

		string applicationName;
		/// <summary>
		/// Gets/Sets the application name.
		/// </summary>
		public string ApplicationName
		{
			// Not copied into items on Add. Each SidekickTable keeps its own ApplicationName,
			// which may differ.
			get { return applicationName; }
			set { applicationName = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Gets or sets the <see cref="SidekickTable"/> at the specified index.
		/// </summary>
		/// <value></value>
		public SidekickTable this[int index]
		{
			// An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
			get { return (SidekickTable)List[index]; }
			set { List[index] = value; }
		}

		/// <summary>
		/// Adds an <see cref="SidekickTable"/> to the collection.
		/// </summary>
		/// <param name="value">The <see cref="SidekickTable"/> to be added.</param>
		/// <returns></returns>
		public int Add(SidekickTable value)
		{
			// Returns the new item's index. CollectionBase rejects null with
			// ArgumentNullException.
			return List.Add(value);
		}

		/// <summary>
		/// Determines the index of the specified <see cref="SidekickTable"/>.
		/// </summary>
		/// <param name="value">The <see cref="SidekickTable"/> for which to obtain the index.</param>
		/// <returns></returns>
		public int IndexOf(SidekickTable value)
		{
			// Matching uses Equals, which SidekickTable does not override, so only the same
			// instance is found.
			return List.IndexOf(value);
		}

		/// <summary>
		/// Inserts an <see cref="SidekickTable"/> to the collection at the specified index.
		/// </summary>
		/// <param name="index">The index at which to insert the <see cref="SidekickTable"/>.</param>
		/// <param name="value">The <see cref="SidekickTable"/> to insert.</param>
		public void Insert(int index, SidekickTable value)
		{
			List.Insert(index, value);
		}

		/// <summary>
		/// Removes the specified <see cref="SidekickTable"/> from the collection.
		/// </summary>
		/// <param name="value">The <see cref="SidekickTable"/> to be removed.</param>
		public void Remove(SidekickTable value)
		{
			// Removing a table that is not in the list throws ArgumentException.
			List.Remove(value);
		}

		/// <summary>
		/// Determines whether the specified <see cref="SidekickTable"/> is in the collection.
		/// </summary>
		/// <param name="value">The <see cref="SidekickTable"/> for which to search.</param>
		/// <returns></returns>
		public bool Contains(SidekickTable value)
		{
			return List.Contains(value);
		}

		#endregion
	}
}
