using System;
using System.Collections.Generic;
using System.Collections;

namespace Sytavio.RENBETIX.Sidekick.Common
{
	/// <summary>
	/// A collection of FullUpdateZipFile items.
	/// </summary>
	public class FullUpdateZipFileList : CollectionBase
	{
		#region Methods

		/// <summary>
		/// Gets or sets the <see cref="FullUpdateZipFile"/> at the specified index.
		/// </summary>
		/// <value></value>
		public FullUpdateZipFile this[int index]
		{
			// An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
			get { return (FullUpdateZipFile)List[index]; }
			set { List[index] = value; }
		}

		/// <summary>
		/// Adds an <see cref="FullUpdateZipFile"/> to the collection.
		/// </summary>
		/// <param name="value">The <see cref="FullUpdateZipFile"/> to be added.</param>
		/// <returns></returns>
		public int Add(FullUpdateZipFile value)
		{
			// Returns the new item's index. CollectionBase rejects null with
			// ArgumentNullException.
			return List.Add(value);
		}

		/// <summary>
		/// Determines the index of the specified <see cref="FullUpdateZipFile"/>.
		/// </summary>
		/// <param name="value">The <see cref="FullUpdateZipFile"/> for which to obtain the index.</param>
		/// <returns></returns>
		public int IndexOf(FullUpdateZipFile value)
		{
			// Matching uses Equals, which FullUpdateZipFile does not override, so only the same
			// instance is found, not one with equal values.
			return List.IndexOf(value);
		}

		/// <summary>
		/// Inserts an <see cref="FullUpdateZipFile"/> to the collection at the specified index.
		/// </summary>
		/// <param name="index">The index at which to insert the <see cref="FullUpdateZipFile"/>.</param>
		/// <param name="value">The <see cref="FullUpdateZipFile"/> to insert.</param>
		public void Insert(int index, FullUpdateZipFile value)
		{
			// An index equal to Count appends. A larger one throws ArgumentOutOfRangeException.
			List.Insert(index, value);
		}

		/// <summary>
		/// Removes the specified <see cref="FullUpdateZipFile"/> from the collection.
		/// </summary>
		/// <param name="value">The <see cref="FullUpdateZipFile"/> to be removed.</param>
		public void Remove(FullUpdateZipFile value)
		{
			// Removing an item that is not in the list throws ArgumentException.
			List.Remove(value);
		}

		/// <summary>
		/// Determines whether the specified <see cref="FullUpdateZipFile"/> is in the collection.
		/// </summary>
		/// <param name="value">The <see cref="FullUpdateZipFile"/> for which to search.</param>
		/// <returns></returns>
		public bool Contains(FullUpdateZipFile value)
		{
			return List.Contains(value);
		}

		#endregion
	}
}
