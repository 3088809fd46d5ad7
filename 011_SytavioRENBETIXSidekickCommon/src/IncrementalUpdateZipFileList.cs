using System;
using System.Collections.Generic;
using System.Collections;

namespace Sytavio.RENBETIX.Sidekick.Common
{
	/// <summary>
	/// A collection of IncrementalUpdateZipFile items.
	/// </summary>
	public class IncrementalUpdateZipFileList : CollectionBase
	{
		#region Methods

		/// <summary>
		/// Gets or sets the <see cref="IncrementalUpdateZipFile"/> at the specified index.
		/// </summary>
		/// <value></value>
		public IncrementalUpdateZipFile this[int index]
		{
			// An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
			get { return (IncrementalUpdateZipFile)List[index]; }
			set { List[index] = value; }
		}

		/// <summary>
		/// Adds an <see cref="IncrementalUpdateZipFile"/> to the collection.
		/// </summary>
		/// <param name="value">The <see cref="IncrementalUpdateZipFile"/> to be added.</param>
		/// <returns></returns>
		public int Add(IncrementalUpdateZipFile value)
		{
			// Returns the new item's index. CollectionBase rejects null with
			// ArgumentNullException.
			return List.Add(value);
		}

		/// <summary>
		/// Determines the index of the specified <see cref="IncrementalUpdateZipFile"/>.
		/// </summary>
		/// <param name="value">The <see cref="IncrementalUpdateZipFile"/> for which to obtain the index.</param>
		/// <returns></returns>
		public int IndexOf(IncrementalUpdateZipFile value)
		{
			// Matching uses Equals, which IncrementalUpdateZipFile does not override, so only the
			// same instance is found, not one with equal field values.
			return List.IndexOf(value);
		}

		/// <summary>
		/// Inserts an <see cref="IncrementalUpdateZipFile"/> to the collection at the specified index.
		/// </summary>
		/// <param name="index">The index at which to insert the <see cref="IncrementalUpdateZipFile"/>.</param>
		/// <param name="value">The <see cref="IncrementalUpdateZipFile"/> to insert.</param>
		public void Insert(int index, IncrementalUpdateZipFile value)
		{
			// An index equal to Count appends. A larger one throws ArgumentOutOfRangeException.
			List.Insert(index, value);
		}

		/// <summary>
		/// Removes the specified <see cref="IncrementalUpdateZipFile"/> from the collection.
		/// </summary>
		/// <param name="value">The <see cref="IncrementalUpdateZipFile"/> to be removed.</param>
		public void Remove(IncrementalUpdateZipFile value)
		{
			// Removing an item that is not in the list throws ArgumentException.
			List.Remove(value);
		}

		/// <summary>
		/// Determines whether the specified <see cref="IncrementalUpdateZipFile"/> is in the collection.
		/// </summary>
		/// <param name="value">The <see cref="IncrementalUpdateZipFile"/> for which to search.</param>
		/// <returns></returns>
		public bool Contains(IncrementalUpdateZipFile value)
		{
			return List.Contains(value);
		}

		#endregion
	}
}
