using System;
using System.Collections.Generic;
using System.Collections;

namespace Sytavio.RENBETIX.Sidekick.Common
{
	/// <summary>
	/// A collection of FullUpdateTextFile items.
	/// </summary>
	public class FullUpdateTextFileList : CollectionBase
	{
		#region Methods

		/// <summary>
		/// Gets or sets the <see cref="FullUpdateTextFile"/> at the specified index.
		/// </summary>
		/// <value></value>
		public FullUpdateTextFile this[int index]
		{
			// An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
			get { return (FullUpdateTextFile)List[index]; }
			set { List[index] = value; }
		}

		/// <summary>
		/// Adds an <see cref="FullUpdateTextFile"/> to the collection.
		/// </summary>
		/// <param name="value">The <see cref="FullUpdateTextFile"/> to be added.</param>
		/// <returns></returns>
		public int Add(FullUpdateTextFile value)
		{
			// Returns the new item's index. CollectionBase rejects null with
			// ArgumentNullException.
			return List.Add(value);
		}

		/// <summary>
		/// Determines the index of the specified <see cref="FullUpdateTextFile"/>.
		/// </summary>
		/// <param name="value">The <see cref="FullUpdateTextFile"/> for which to obtain the index.</param>
		/// <returns></returns>
		public int IndexOf(FullUpdateTextFile value)
		{
			// Matching uses Equals, which FullUpdateTextFile does not override, so only the same
			// instance is found, not one with equal values.
			return List.IndexOf(value);
		}

		/// <summary>
		/// Inserts an <see cref="FullUpdateTextFile"/> to the collection at the specified index.
		/// </summary>
		/// <param name="index">The index at which to insert the <see cref="FullUpdateTextFile"/>.</param>
		/// <param name="value">The <see cref="FullUpdateTextFile"/> to insert.</param>
		public void Insert(int index, FullUpdateTextFile value)
		{
			// An index equal to Count appends. A larger one throws ArgumentOutOfRangeException.
			List.Insert(index, value);
		}

		/// <summary>
		/// Removes the specified <see cref="FullUpdateTextFile"/> from the collection.
		/// </summary>
		/// <param name="value">The <see cref="FullUpdateTextFile"/> to be removed.</param>
		public void Remove(FullUpdateTextFile value)
		{
			// Removing an item that is not in the list throws ArgumentException.
			List.Remove(value);
		}

		/// <summary>
		/// Determines whether the specified <see cref="FullUpdateTextFile"/> is in the collection.
		/// </summary>
		/// <param name="value">The <see cref="FullUpdateTextFile"/> for which to search.</param>
		/// <returns></returns>
		public bool Contains(FullUpdateTextFile value)
		{
			return List.Contains(value);
		}

		#endregion
	}
}
