using System;
using System.Collections.Generic;
using System.Collections;

namespace Sytavio.RENBETIX.Sidekick.Common
{
	/// <summary>
	/// A collection of SidekickTableColumnMapping items.
	/// </summary>
	public class SidekickTableColumnMappingList : CollectionBase
	{
		#region Variables

		string applicationName;
		/// <summary>
		/// Gets/Sets the application name.
		/// </summary>
		public string ApplicationName
		{
			// Not copied into items on Add. Each SidekickTableColumnMapping keeps its own
			// ApplicationName, which may differ.
			get { return applicationName; }
			set { applicationName = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Gets or sets the <see cref="SidekickTableColumnMapping"/> at the specified index.
		/// </summary>
		/// <value></value>
		public SidekickTableColumnMapping this[int index]
		{
			// An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
			get { return (SidekickTableColumnMapping)List[index]; }
			set { List[index] = value; }
		}

		/// <summary>
		/// Adds an <see cref="SidekickTableColumnMapping"/> to the collection.
		/// </summary>
		/// <param name="value">The <see cref="SidekickTableColumnMapping"/> to be added.</param>
		/// <returns></returns>
		public int Add(SidekickTableColumnMapping value)
		{
			// Returns the new item's index. CollectionBase rejects null with
			// ArgumentNullException.
			return List.Add(value);
		}

		/// <summary>
		/// Determines the index of the specified <see cref="SidekickTableColumnMapping"/>.
		/// </summary>
		/// <param name="value">The <see cref="SidekickTableColumnMapping"/> for which to obtain the index.</param>
		/// <returns></returns>
		public int IndexOf(SidekickTableColumnMapping value)
		{
			// Matching uses Equals, which SidekickTableColumnMapping does not override, so only
			// the same instance is found.
			return List.IndexOf(value);
		}

		/// <summary>
		/// Inserts an <see cref="SidekickTableColumnMapping"/> to the collection at the specified index.
		/// </summary>
		/// <param name="index">The index at which to insert the <see cref="SidekickTableColumnMapping"/>.</param>
		/// <param name="value">The <see cref="SidekickTableColumnMapping"/> to insert.</param>
		public void Insert(int index, SidekickTableColumnMapping value)
		{
			List.Insert(index, value);
		}

		/// <summary>
		/// Removes the specified <see cref="SidekickTableColumnMapping"/> from the collection.
		/// </summary>
		/// <param name="value">The <see cref="SidekickTableColumnMapping"/> to be removed.</param>
		public void Remove(SidekickTableColumnMapping value)
		{
			// Removing a mapping that is not in the list throws ArgumentException.
			List.Remove(value);
		}

		/// <summary>
		/// Determines whether the specified <see cref="SidekickTableColumnMapping"/> is in the collection.
		/// </summary>
		/// <param name="value">The <see cref="SidekickTableColumnMapping"/> for which to search.</param>
		/// <returns></returns>
		public bool Contains(SidekickTableColumnMapping value)
		{
			return List.Contains(value);
		}

		#endregion
	}
}
