/*
 * Gathers the result containers that board detection, configuration retrieval, enumeration lookup
 * and load testing pass around. DetectionReport keeps a per-board detection state and the ANC_READ
 * reply each board sent. The ConfigurationReport subclasses collect the numbered reply parts of
 * one board and report through Completed whether every required part has arrived.
 * SidekickPCEnumerations filters the rows of a DataTable down to one enumeration, keyed by item
 * value, and the two CollectionBase classes accept only objects whose exact type is
 * LoadConfiguration or MemoryReferenceItem.
 */
using System.Collections.Generic;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation;
using System.Data;
using System;
using System.Linq;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs;
using System.Collections;
using Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.IHostInterface
{
	#region Configuration and detection

	public class DetectionReport
	{
		public ProductLine ProductLine { get; set; }
		public Dictionary<BoardId, BoardDetectionState> Detection { get; set; }
		public Dictionary<BoardId, ANC_READ_reply> ReceivedMessages { get; set; }

		/// <summary>
		/// Both dictionaries start empty, so callers can add entries straight away; the public
		/// setters can still replace them.
		/// </summary>
		public DetectionReport()
		{
			Detection = new Dictionary<BoardId, BoardDetectionState>();
			ReceivedMessages = new Dictionary<BoardId, ANC_READ_reply>();
		}
	}

	public abstract class ConfigurationReport
	{
		public BoardId BoardId { get; set; }
		public abstract bool Completed();

		protected ConfigurationReport()
		{
		}
	}

	public class ConfigurationReportOven : ConfigurationReport
	{
		public Oven_Configuration_reply_P1 Part1 { get; set; }
		public Oven_Configuration_reply_P2 Part2 { get; set; }
		public Oven_Configuration_reply_P3 Part3 { get; set; }
		public Oven_Configuration_reply_P3V401 Part3V401 { get; set; }

		/// <summary>
		/// Part3 and Part3V401 are alternatives: either one, together with Part1 and Part2,
		/// completes the report.
		/// </summary>
		public override bool Completed()
		{
			return (Part1 != null && Part2 != null && (Part3 != null || Part3V401 != null));
		}
	}

	public class ConfigurationReportHobInduction : ConfigurationReport
	{
		public HC_CONFIG_reply_INDUCTION_1 Part1 { get; set; }
		public HC_CONFIG_reply_INDUCTION_2 Part2 { get; set; }
		public HC_CONFIG_reply_INDUCTION_3 Part3 { get; set; }
		public HC_CONFIG_reply_INDUCTION_4 Part4 { get; set; }

		public override bool Completed()
		{
			return (Part1 != null && Part2 != null && Part3 != null && Part4 != null);
		}
	}


	public class ConfigurationReportHobRadiant : ConfigurationReport
	{
		public HC_CONFIG_reply_RADIANT_1 Part1 { get; set; }
		public HC_CONFIG_reply_RADIANT_2 Part2 { get; set; }
		public HC_CONFIG_reply_RADIANT_3 Part3 { get; set; }
		public HC_CONFIG_reply_RADIANT_4 Part4 { get; set; }
		public HC_CONFIG_reply_RADIANT_5 Part5 { get; set; }
		public HC_CONFIG_reply_RADIANT_6 Part6 { get; set; }
		public HC_CONFIG_reply_RADIANT_7 Part7 { get; set; }

		public override bool Completed()
		{
			return (Part1 != null && Part2 != null && Part3 != null && 
				    Part4 != null && Part5 != null && Part6 != null && 
					Part7 != null);
		}
	}

	public class SidekickPCEnumerations
	{
		private SortedList<int, EnumItem> _enumDictionary = new SortedList<int, EnumItem>();
		public SortedList<int, EnumItem> EnumDictionary
		{
			get
			{
				return _enumDictionary;
			}
		}
		public string EnumName { get; set; }
		public string ServiceData { get; set; }
		public string Description { get; set; }

		/// <summary>
		/// Scans every row and keeps only those whose service data (column 0) and enumeration name
		/// (column 1) match, by case-sensitive ordinal comparison. For rows ("A","Color",…,1),
		/// ("A","Size",…,1) and ("B","Color",…,2), the arguments "A" and "Color" keep only the
		/// first row, under key 1. A second matching row with the same item value makes
		/// SortedList.Add throw ArgumentException.
		/// </summary>
		public SidekickPCEnumerations(string ServiceDataName, string EnumerationName, DataTable dtEnum)
		{
			ServiceData = ServiceDataName;
			EnumName = EnumerationName;
			foreach (DataRow row in dtEnum.Rows)
			{
				EnumerationItem eItem = new EnumerationItem(row);
				if (eItem.EnumerationName.Equals(EnumerationName) && eItem.ServiceDataName.Equals(ServiceDataName))
				{
					_enumDictionary.Add(eItem.ItemValue, eItem.GetEnumItem());
				}
			}
		}

		/// <summary>
		/// Returns null rather than throwing when no item has the code; the code is the item value
		/// read from column 4.
		/// </summary>
		public EnumItem GetEnumItemByCode(int code)
		{
			if (_enumDictionary.ContainsKey(code))
			{
				return _enumDictionary[code];
			}
			return null;
		}

		/// <summary>
		/// Wraps one row and reads its cells by position on each access, so the table must keep the
		/// column order service data, enumeration name, item name, item code, item value, display
		/// name, description. The string casts throw InvalidCastException on a DBNull cell, and
		/// ItemValue unboxes, so column 4 must hold a boxed int exactly.
		/// </summary>
		private class EnumerationItem
		{
			DataRow EnumerationTableRow;

			public EnumerationItem(DataRow dr)
			{
				this.EnumerationTableRow = dr;
			}

			public string ServiceDataName
			{
				get { return (string)EnumerationTableRow[0]; }
			}

			public string EnumerationName
			{
				get { return (string)EnumerationTableRow[1]; }
			}

			public string ItemName
			{
				get { return (string)EnumerationTableRow[2]; }
			}

			public string ItemCode
			{
				get { return (string)EnumerationTableRow[3]; }
			}

			public int ItemValue
			{
				get { return (int)EnumerationTableRow[4]; }
			}

			public string ItemDisplayName
			{
				get { return (string)EnumerationTableRow[5]; }
			}

			public string Description
			{
				get { return (string)EnumerationTableRow[6]; }
			}

			/// <summary>
			/// Copies the row's current values into a new EnumItem, so later changes to the row do
			/// not reach the item.
			/// </summary>
			public EnumItem GetEnumItem()
			{
				return new EnumItem(ItemName, ItemCode, ItemValue, ItemDisplayName, Description);
			}
		}
	}

	/// <summary>
	/// structure for holding an enumeration
	/// </summary>
	public class EnumItem
	{
		public string ItemName;
		public string ItemCode;
        public int ItemValue;
		public string ItemDisplayName;
		public string Description;

		public EnumItem(string itemName, string itemCode, int itemValue, string itemDisplayName, string description)
		{
			ItemName = itemName;
			ItemCode = itemCode;
			ItemValue = itemValue;
			ItemDisplayName = itemDisplayName;
			Description = description;
		}
	}

	/// <summary>
	/// CollectionBase calls the On… hooks below on insert, remove, set and validation, and each
	/// hook compares the exact runtime type, so subclasses of LoadConfiguration are rejected too.
	/// </summary>
	public class LoadConfigurationCollection : CollectionBase
	{
		public LoadConfigurationCollection()
		{
		}

		/// <summary>
		/// Adds items one at a time through the validated list, so if one is rejected the items
		/// before it stay in the collection.
		/// </summary>
		public void AddCollection(IEnumerable<LoadConfiguration> coll)
		{
			foreach (LoadConfiguration loadConfig in coll)
			{
				List.Add(loadConfig);
			}
		}

		/// <summary>
		/// An index at or past Count yields null instead of throwing; a negative index still
		/// reaches List and throws.
		/// </summary>
		public LoadConfiguration this[int index]
		{
			get
			{
				if (index >= this.Count)
					return null;
				return (LoadConfiguration)List[index];
			}
			set { List[index] = value; }
		}

		/// <summary>
		/// Linear search returning the first item whose Description equals name, case-sensitively,
		/// or null.
		/// </summary>
		public LoadConfiguration this[string name]
		{
			get
			{
				LoadConfiguration loadConfig = null;
				for (int i = 0; i < this.Count; i++)
				{
					loadConfig = (LoadConfiguration)List[i];
					if (loadConfig.Description == name)
						return (LoadConfiguration)List[i];
				}
				return null;
			}
		}

		public int Add(LoadConfiguration value)
		{
			return (List.Add(value));
		}

		public int IndexOf(LoadConfiguration value)
		{
			return (List.IndexOf(value));
		}

		public void Insert(int index, LoadConfiguration value)
		{
			List.Insert(index, value);
		}

		public bool Contains(LoadConfiguration value)
		{
			return List.Contains(value);
		}

		public void Remove(LoadConfiguration value)
		{
			List.Remove(value);
		}

		/// <summary>
		/// A null value makes GetType throw NullReferenceException, so null is never stored; a
		/// value of any other type gets a plain Exception.
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			if (value.GetType() != typeof(LoadConfiguration))
				throw new Exception();
		}

		protected override void OnRemove(int index, object value)
		{
			if (value.GetType() != typeof(LoadConfiguration))
				throw new Exception();
		}

		protected override void OnSet(int index, object oldValue, object newValue)
		{
			if (newValue.GetType() != typeof(LoadConfiguration))
				throw new Exception();
		}

		protected override void OnValidate(object value)
		{
			if (value.GetType() != typeof(LoadConfiguration))
				throw new Exception();
		}
	}

	/// <summary>
	/// The constructor creates only the two message dictionaries, so LoadConfigurations is null
	/// until assigned.
	/// </summary>
	public class LoadTestsDescriptor
	{
		public Dictionary<BoardId, FACTORY_TEST_LOAD_set> SetupMessages { get; set; }
		public Dictionary<BoardId, FACTORY_TEST_LOAD_set> TeardownMessages { get; set; }
		public LoadConfigurationCollection LoadConfigurations { get; set; }

		public LoadTestsDescriptor()
		{
			SetupMessages = new Dictionary<BoardId, FACTORY_TEST_LOAD_set>();
			TeardownMessages = new Dictionary<BoardId, FACTORY_TEST_LOAD_set>();
		}
	}

	/// <summary>
	/// Same typed-collection pattern as LoadConfigurationCollection, for MemoryReferenceItem, plus
	/// an Id that ToString returns and that starts as an empty string.
	/// </summary>
	public class BitFieldItemsCollection : CollectionBase
	{
		private string _id = string.Empty;

		public BitFieldItemsCollection() { }

		public string Id
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}

		public BitFieldItemsCollection(string name)
		{
			this.Id = name;
		}

		public override string ToString()
		{
			return this.Id;
		}

		public MemoryReferenceItem this[int index]
		{
			get
			{
				if (index >= this.List.Count)
					return null;
				return (MemoryReferenceItem)List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// Returns the first item whose Id equals name, or null.
		/// </summary>
		public MemoryReferenceItem this[string name]
		{
			get
			{
				MemoryReferenceItem PCDocService = null;
				for (int i = 0; i < this.List.Count; i++)
				{
					PCDocService = (MemoryReferenceItem)List[i];
					if (PCDocService.Id == name)
						return (MemoryReferenceItem)List[i];
				}
				return null;
			}
		}

		public int Add(MemoryReferenceItem value)
		{
			return (List.Add(value));
		}

		public int IndexOf(MemoryReferenceItem value)
		{
			return (List.IndexOf(value));
		}

		public void Insert(int index, MemoryReferenceItem value)
		{
			List.Insert(index, value);
		}

		public void Remove(MemoryReferenceItem value)
		{
			List.Remove(value);
		}

		public bool Contains(MemoryReferenceItem value)
		{
			return List.Contains(value);
		}

		protected override void OnInsert(int index, object value)
		{
			if (value.GetType() != typeof(MemoryReferenceItem))
				throw new Exception();
		}

		protected override void OnRemove(int index, object value)
		{
			if (value.GetType() != typeof(MemoryReferenceItem))
				throw new Exception();
		}

		protected override void OnSet(int index, object oldValue, object newValue)
		{
			if (newValue.GetType() != typeof(MemoryReferenceItem))
				throw new Exception();
		}

		protected override void OnValidate(object value)
		{
			if (value.GetType() != typeof(MemoryReferenceItem))
				throw new Exception();
		}
	}
	#endregion
}
