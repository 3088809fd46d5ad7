/*
 * Holds the named metadata of a runtime entity as a tree. Each item keeps a list of values with
 * one selected, and each value can carry its own nested RuntimeMetadata. GetItem creates an item
 * on first use and chooses its class by name: map items build an enum engine lazily, formula items
 * compile their selected value lazily, and a formula item finds its nested to_human and to_machine
 * items. Add appends a value and selects it, while Set overwrites the selected value. When the
 * selection changes, the subclasses drop their cached objects.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Sytavio.XYMLibrary.Runtime
{
	public class RuntimeMetadata
	{
		public static readonly string FORMULA = "formula";
		public static readonly string TO_MACHINE = "to_machine";
		public static readonly string TO_HUMAN = "to_human";
		public static readonly string TARGET = "target";
		public static readonly string ALIAS = "alias";
		public static readonly string BRIEF = "brief";
		public static readonly string VERBOSE = "verbose";
		public static readonly string UNIT = "unit";
		public static readonly string MASK = "mask";
		public static readonly string PATH = "path";
		public static readonly string INDEX = "index";
		public static readonly string MAP = "map";

		public static readonly string FORMULA_TO_HUMAN = FORMULA + "_" + TO_HUMAN;
		public static readonly string FORMULA_TO_MACHINE = FORMULA + "_" + TO_MACHINE;

		public static readonly string ELEMENT = "element";
		public static readonly string MEANING = "meaning";
		public static readonly string VALUE_MACHINE = "value_machine";
		public static readonly string CODE = "code";
		public static readonly string ARGUMENT = "argument";

		public static readonly string SYMBOL_NAME = "name";
		public static readonly string SYMBOL_VALUE = "value";

		public static readonly string VIRTUAL = "virtual";

		/// <summary>
		/// GetMetaPropertyName uses this to strip a trailing "__" plus c characters, so "speed__c"
		/// gives "speed".
		/// </summary>
		public static readonly string STRING_DEF_CHECKER = "(.+)__(c)+";

		/// <summary>
		/// One item per property name, created on demand by GetItem.
		/// </summary>
		private Dictionary<string, RuntimeMetadataItem> m_propertyName_vs_runtimeMetadataItem;
		/// <summary>
		/// Filled by AddError; HasErrors turns true once any message is added.
		/// </summary>
		private List<string> m_errorList;

		internal bool HasMap
		{
			get { return m_propertyName_vs_runtimeMetadataItem.ContainsKey(MAP); }
		}

		internal RuntimeMetadataMapItem Map
		{
			// GetItem always creates an item named MAP as a map item, so null here means no map
			// was recorded.
			get { return GetMetadataItem(MAP) as RuntimeMetadataMapItem; }
		}

		internal RuntimeMetadataFormulaItem FormulaToHuman
		{
			get { return GetMetadataItem(FORMULA_TO_HUMAN) as RuntimeMetadataFormulaItem; }
		}

		internal RuntimeMetadataFormulaItem FormulaToMachine
		{
			get { return GetMetadataItem(FORMULA_TO_MACHINE) as RuntimeMetadataFormulaItem; }
		}

		internal RuntimeMetadataFormula Formula
		{
			get { return GetMetadataItem(FORMULA) as RuntimeMetadataFormula; }
		}

		internal bool HasFormulaToMachine
		{
			get { return HasMetadataItem(FORMULA_TO_MACHINE); }
		}

		internal bool HasFormulaToHuman
		{
			get { return HasMetadataItem(FORMULA_TO_HUMAN); }
		}

		public RuntimeMetadataItem[] Items
		{
			get
			{
				// Snapshot in dictionary enumeration order; items added later do not appear in it.
				RuntimeMetadataItem[] items = new RuntimeMetadataItem[m_propertyName_vs_runtimeMetadataItem.Count];
				m_propertyName_vs_runtimeMetadataItem.Values.CopyTo(items, 0);

				return items;
			}
		}

		public int Count
		{
			get { return m_propertyName_vs_runtimeMetadataItem.Count; }
		}

		public bool HasErrors
		{
			get { return m_errorList.Count > 0; }
		}

		public IEnumerable<string> Errors
		{
			get { return m_errorList; }
		}

		public bool HasFormula
		{
			get { return HasMetadataItem(FORMULA); }
		}

		internal RuntimeMetadata()
		{
			m_propertyName_vs_runtimeMetadataItem = new System.Collections.Generic.Dictionary<string/*metaname*/, RuntimeMetadataItem>();
			m_errorList = new List<string>();
		}


		/// <summary>
		/// Get-or-create: the subclass is chosen only at creation, so an item's type is fixed by
		/// its name. The short names to_human and to_machine also yield formula items, because
		/// nested formula metadata is looked up under those names.
		/// </summary>
		private RuntimeMetadataItem GetItem(string name)
		{
			RuntimeMetadataItem runtimeMetadata = null;
			if (m_propertyName_vs_runtimeMetadataItem.ContainsKey(name))
			{
				runtimeMetadata = m_propertyName_vs_runtimeMetadataItem[name];
			}
			else
			{
				if (name == MAP)
				{
					runtimeMetadata = new RuntimeMetadataMapItem(name);
				}
				else if (name == RuntimeMetadata.FORMULA_TO_HUMAN || name == RuntimeMetadata.TO_HUMAN)
				{
					runtimeMetadata = new RuntimeMetadataFormulaItem(name);
				}
				else if (name == RuntimeMetadata.FORMULA_TO_MACHINE || name == RuntimeMetadata.TO_MACHINE)
				{
					runtimeMetadata = new RuntimeMetadataFormulaItem(name);
				}
				else if (name == FORMULA)
				{
					runtimeMetadata = new RuntimeMetadataFormula(name);
				}
				else
				{
					runtimeMetadata = new RuntimeMetadataItem(name);
				}

				m_propertyName_vs_runtimeMetadataItem.Add(name, runtimeMetadata);
			}

			return runtimeMetadata;
		}


		internal RuntimeMetadataItem Add(string name)
		{
			return Add(name, null);
		}

		/// <summary>
		/// The value may be null, as Add(name) passes. Repeated Add calls accumulate:
		/// Add("alias","a") then Add("alias","b") leaves two values with index 1 selected.
		/// </summary>
		internal RuntimeMetadataItem Add(string name, string value)
		{
			var metadata = GetItem(name);

			metadata.AddPropertyValue(value);

			return metadata;
		}



		internal RuntimeMetadataItem Set(string name)
		{
			return Set(name, null);
		}

		/// <summary>
		/// Overwrites the selected value: Set("unit","m") then Set("unit","s") leaves a single
		/// value "s".
		/// </summary>
		internal RuntimeMetadataItem Set(string name, string value)
		{
			var metadata = GetItem(name);

			metadata.SetPropertyValue(value);

			return metadata;
		}

		internal void AddError(string errorMessage)
		{
			m_errorList.Add(errorMessage);
		}

		public static string GetMetaPropertyName(string firmwareMetaName)
		{
			string metaPropertyName = firmwareMetaName;

			// The match is unanchored and (.+) is greedy, so the group runs up to the last "__c"
			// run. A name that does not match is returned unchanged.
			if (Regex.IsMatch(metaPropertyName, RuntimeMetadata.STRING_DEF_CHECKER))
			{
				var matchResult = Regex.Match(metaPropertyName, RuntimeMetadata.STRING_DEF_CHECKER);
				metaPropertyName = matchResult.Groups[1].Value;
			}

			return metaPropertyName;
		}

		public bool HasMetadataItem(string propertyName)
		{
			return m_propertyName_vs_runtimeMetadataItem.ContainsKey(propertyName);
		}

		public RuntimeMetadataItem GetMetadataItem(string propertyName)
		{
			RuntimeMetadataItem metadataItem = null;
			// TryGetValue leaves the item null on a miss, so absent names return null.
			m_propertyName_vs_runtimeMetadataItem.TryGetValue(propertyName, out metadataItem);

			return metadataItem;
		}
	}


	/// <summary>
	/// A named list of values with a selected index; -1 means no value yet.
	/// </summary>
	public class RuntimeMetadataItem
	{
		private List<RuntimeMetadataProperty> m_propertyList;
		private readonly string m_name;
		private int m_selectedIndex;

		public string Name
		{
			get { return m_name; }
		}

		#region actualValue
		/// <summary>
		/// OnSelectedIndexChanged runs only on a real change, so subclasses reset their caches only
		/// then. No range check is made here.
		/// </summary>
		public int SelectedIndex
		{
			get { return m_selectedIndex; }
			set
			{
				if (m_selectedIndex != value)
				{
					this.OnSelectedIndexChanged(value);
				}
			}
		}

		public RuntimeMetadataProperty CurrentProperty
		{
			get
			{
				// Null until the first value is added, while the index is still -1.
				var result = m_selectedIndex != -1 ? m_propertyList[m_selectedIndex] : null;
				return result;
			}
			private set
			{
				this.CurrentProperty = value;
			}
		}
		#endregion
		public RuntimeMetadataProperty[] Properties
		{
			// Returns a copy; changing the array does not touch the item.
			get { return m_propertyList.ToArray(); }
		}

		private RuntimeMetadataItem()
		{
			m_propertyList = new List<RuntimeMetadataProperty>();
			m_selectedIndex = -1;
		}

		internal RuntimeMetadataItem(string name)
			: this()
		{
			m_name = name;
		}

		internal void AddPropertyValue(string value)
		{
			m_propertyList.Add(new RuntimeMetadataProperty(value));
			// The selection moves to the new last position, which triggers OnSelectedIndexChanged
			// whenever that differs from the previous index.
			this.SelectedIndex = m_propertyList.Count - 1;
		}


		internal void SetPropertyValue(string value)
		{
			// The first Set on a fresh item appends instead.
			if (this.CurrentProperty == null)
			{
				this.AddPropertyValue(value);
				return;
			}

			// The selection stays the same, so OnSelectedIndexChanged is not raised.
			this.CurrentProperty.Value = value;
		}

		/// <summary>
		/// Overrides drop their caches and must call base so the index is stored.
		/// </summary>
		protected virtual void OnSelectedIndexChanged(int newValue)
		{
			this.m_selectedIndex = newValue;
		}
	}


	/// <summary>
	/// A formula whose selected value holds nested metadata with to_human and to_machine formula
	/// items. These are found on demand and cached until the selection changes.
	/// </summary>
	public class RuntimeMetadataFormula : RuntimeMetadataItem
	{
		private RuntimeMetadataFormulaItem m_toHuman;
		private RuntimeMetadataFormulaItem m_toMachine;

		internal RuntimeMetadataFormulaItem ToHuman
		{
			get
			{
				if (m_toHuman == null)
				{
					// Needs a selected value. A null result is not cached, so a missing nested
					// item is searched for again on each access.
					m_toHuman = GetFormulaItem(this.CurrentProperty, RuntimeMetadata.TO_HUMAN);
				}

				return m_toHuman;
			}
		}

		internal RuntimeMetadataFormulaItem ToMachine
		{
			get
			{
				if (m_toMachine == null)
				{
					m_toMachine = GetFormulaItem(this.CurrentProperty, RuntimeMetadata.TO_MACHINE);
				}

				return m_toMachine;
			}
		}

		internal RuntimeMetadataFormula(string name)
			: base(name)
		{

		}

		private static RuntimeMetadataFormulaItem GetFormulaItem(RuntimeMetadataProperty formulaProperty, string formulaItemName)
		{
			RuntimeMetadataFormulaItem formulaItem = null;

			// Metadata creates an empty nested set when none exists, so a missing entry gives
			// null. The match is on the exact short name, so items stored as formula_to_human are
			// not found here.
			foreach (RuntimeMetadataItem metadataItem in formulaProperty.Metadata.Items)
			{
				if (metadataItem.Name == formulaItemName)
				{
					formulaItem = metadataItem as RuntimeMetadataFormulaItem;
					break;
				}
			}

			return formulaItem;
		}

		protected override void OnSelectedIndexChanged(int newValue)
		{
			base.OnSelectedIndexChanged(newValue);

			// Both nested lookups refer to the old value and must be redone.
			m_toHuman = m_toMachine = null;
		}
	}

	public class RuntimeMetadataFormulaItem : RuntimeMetadataItem
	{
		private CompiledFormula __compiledFormula;
		/// <summary>
		/// Built from the currently selected value on first access; setting it to null forces a
		/// rebuild.
		/// </summary>
		private CompiledFormula m_compiledFormula
		{
			get
			{
				if (__compiledFormula == null)
				{
					__compiledFormula = new CompiledFormula(this.CurrentProperty);
				}
				return __compiledFormula;
			}
			set
			{
				__compiledFormula = value;
			}
		}

		internal string CalculationErrorMessage
		{
			get;
			private set;
		}

		internal RuntimeMetadataFormulaItem(string name)
			: base(name)
		{

		}

		/// <summary>
		/// Reports failure through the return value and CalculationErrorMessage instead of
		/// throwing. The message is cleared first so it reflects only this call, and output stays 0
		/// on failure.
		/// </summary>
		internal bool TryCalculate(double input, out double output)
		{
			bool success = false;

			output = default(double);
			this.CalculationErrorMessage = default(string);

			if (m_compiledFormula == null)
			{
				CalculationErrorMessage = "Invalid compiled formula definition.";
			}
			else if (!m_compiledFormula.IsValid)
			{
				CalculationErrorMessage = this.m_compiledFormula.Error;
			}
			else
			{
				try
				{
					output = m_compiledFormula.Calculate(input);

					// A non-finite result, such as Infinity from a division by zero, is thrown
					// into the catch below, so it becomes a false return with that message.
					if (double.IsInfinity(output) || double.IsNaN(output) || double.IsNegativeInfinity(output) || double.IsPositiveInfinity(output))
					{
						throw new XYMException("The calculated value is not a valid result.");
					}

					success = true;
				}
				catch (Exception ex)
				{
					CalculationErrorMessage = ex.Message;
				}
			}

			return success;
		}

		protected override void OnSelectedIndexChanged(int newValue)
		{
			base.OnSelectedIndexChanged(newValue);
			// The next calculation compiles the newly selected value.
			m_compiledFormula = null;
		}
	}

	public class RuntimeMetadataMapItem : RuntimeMetadataItem
	{
		private RuntimeEnumEngine m_runtimeEnumEngine;
		/// <summary>
		/// Created from the selected value on first access and discarded when the selection
		/// changes.
		/// </summary>
		internal RuntimeEnumEngine RuntimeEnumEngine
		{
			get
			{
				if (m_runtimeEnumEngine == null)
				{
					m_runtimeEnumEngine = new RuntimeEnumEngine(this.CurrentProperty);
				}

				return m_runtimeEnumEngine;
			}
		}

		internal RuntimeMetadataMapItem(string name)
			: base(name)
		{
		}

		protected override void OnSelectedIndexChanged(int newValue)
		{
			base.OnSelectedIndexChanged(newValue);
			m_runtimeEnumEngine = null;
		}
	}


	/// <summary>
	/// One metadata value plus optional nested metadata, which lets items form a tree.
	/// </summary>
	public class RuntimeMetadataProperty : IDataContext
	{
		private RuntimeMetadata m_metadata;
		private string m_value;

		public string Value
		{
			get { return m_value; }
			internal set { m_value = value; }
		}

		public RuntimeMetadata Metadata
		{
			get
			{
				// Created on first access, so Metadata never returns null.
				if (m_metadata == null)
				{
					m_metadata = new RuntimeMetadata();
				}

				return m_metadata;
			}
		}

		internal RuntimeMetadataProperty(string value)
		{
			m_value = value;
		}
	}
}
