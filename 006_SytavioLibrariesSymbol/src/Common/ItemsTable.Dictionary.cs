/*
 * Stores values by string key and drops any add whose key is already present instead of throwing.
 * AddRange merges whole tables through that same rule, and SelectByKey returns the values whose
 * keys match a regular expression.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Sytavio.Libraries.Symbol.Common;

namespace Sytavio.Libraries.Symbol.Common
{
	public class ItemsTable<TType> : Dictionary<string, TType>
	{
		#region Methods

		/// <summary>
		/// Because this hides Dictionary.Add with new, a call made through a Dictionary reference
		/// still reaches the throwing base Add.
		/// </summary>
		public new void Add(string key, TType item)
		{
			if (!Contains(key))
				base.Add(key, item);
		}

		public bool Contains(string key)
		{
			return (base.ContainsKey(key));
		}

		public void AddRange(ItemsTable<TType> dictionary)
		{
			if (dictionary != null)
				foreach (KeyValuePair<string, TType> pair in dictionary)
					this.Add(pair.Key, pair.Value);
		}

		public TType[] SelectByKey(string keySubstring)
		{
			List<TType> resultList = new List<TType>();
			// The argument is a regex pattern, not a literal substring, so "a.b" also matches
			// "axb"; with no match the method returns null, not an empty array.
			Regex regexToSelect = new Regex(keySubstring);
			foreach (string key in this.Keys)
			{
				Match matchToRexgex = regexToSelect.Match(key);
				if (matchToRexgex.Success)
					resultList.Add(this[key]);
			}

			if (resultList.Count == 0)
				return null;
			else
				return resultList.ToArray();
		}

		#endregion
	}
}
