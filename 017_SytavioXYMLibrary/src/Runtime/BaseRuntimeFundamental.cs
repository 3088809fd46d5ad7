/*
 * Runtime view of a single fundamental value. Its byte size and its converters are resolved once,
 * from the owner document's type size table. Raw buffers become values, and values become buffers,
 * through delegates chosen at construction. On top of Value it offers two optional views defined
 * by metadata: a map that gives names to numeric values, and formulas that convert between the
 * machine value and a human value. The formula modes exclude each other: enabling the combined
 * formula turns off the separate to-human and to-machine ones, and enabling either of those turns
 * off the combined one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Xml.Schema;
using System.Xml.Serialization;

using Sytavio.XYMLibrary.Collections;


namespace Sytavio.XYMLibrary.Runtime
{
	public abstract class BaseRuntimeFundamental: BaseRuntimeInstance
	{
		private const string FORMULA_DISABLED = "Formula management is not enabled.";

		private readonly int								m_fundamentalSize;
		private readonly XYMFundamental						m_fundamental;
		private readonly FwFundamentalDataType				m_fwDataType;
		private readonly SwFundamentalDataType				m_swDataType;
		/// <summary>
		/// RetrieveFwFundamentalDataType sets these once, in the constructor; ConvertToValue,
		/// ConvertToBuffer and AdaptHumanValueNature only forward to them.
		/// </summary>
		private readonly FromRawValueToValueDelegate		m_fromBufferToValue;
		private readonly FromValueToRawValueDelegate		m_fromValueToBuffer;
		private readonly FromObjectValueToCustomValueDelegate	m_fromObjectToCustomValue;
		/// <summary>
		/// These flags change only through the property setters, and each setter first throws if
		/// the matching metadata is not defined.
		/// </summary>
		private bool										m_isMapEnable;
		private string										m_mapErrorMessage;
		private bool										m_isFormulaToHumanEnabled;
		private bool										m_isFormulaToMachineEnabled;
		private bool										m_isFormulaEnabled;
		/// <summary>
		/// Assigned when a formula mode is switched on, pointing either at the separate to-human
		/// and to-machine items or at the two halves of the combined formula; each call reads the
		/// item from Metadata again.
		/// </summary>
		private	FormulaItemGetter							m_toHumanGetter;
		private FormulaItemGetter							m_toMachineGetter;

		protected XYMFundamental			Fundamental
		{
			get { return m_fundamental; }
		}

		protected int						FundamentalSize
		{
			get { return m_fundamentalSize; }
		}

		public FwFundamentalDataType		FwDataType
		{
			get { return m_fwDataType; }
		}

		public SwFundamentalDataType		SwDataType
		{
			get { return m_swDataType; }
		}
		
		public bool HasMapDefinition
		{
			get { return Metadata.HasMap; }
		}

		public bool IsMapEnabled
		{
			get { return m_isMapEnable; }
			// Throws when no map is defined, even when the value being set is false.
			set
			{
				CheckMapDefinition(HasMapDefinition);
				m_isMapEnable = value;
			}
		}

		/// <summary>
		/// Each read pushes the current Value into the enum engine and refreshes MapErrorMessage as
		/// a side effect.
		/// </summary>
		public string MapValue
		{
			get { return GetMapValueName(); }
		}

		public string[]						MapValueNames
		{
			get
			{
				CheckMapDefinition(HasMapDefinition);
				return Metadata.Map.RuntimeEnumEngine.ValueNames;
			}
		}

		/// <summary>
		/// Holds the message from the last GetMapValueName or TrySetMapValueName call, and is null
		/// until one of them has run.
		/// </summary>
		public string						MapErrorMessage
		{
			get
			{
				CheckMapActivation(IsMapEnabled);
				return m_mapErrorMessage;
			}
		}

		public bool HasFormulaToHumanDefinition
		{
			get { return Metadata.HasFormulaToHuman; }
		}

		public bool IsFormulaToHumanEnabled
		{
			get { return m_isFormulaToHumanEnabled; }
			// Enabling this clears the combined flag through ResetFormulaEnableFlag. Disabling it
			// leaves the getter in place, but TryCalculateHumanValue checks the flags first, so
			// that leftover getter is not used.
			set
			{
				CheckFormulaDefinition(HasFormulaToHumanDefinition);
				m_isFormulaToHumanEnabled = value;
				if (m_isFormulaToHumanEnabled)
				{
					ResetFormulaEnableFlag();
					m_toHumanGetter = () => Metadata.FormulaToHuman;
				}
			}
		}

		public bool HasFormulaToMachineDefinition
		{
			get { return Metadata.HasFormulaToMachine; }
		}

		public bool IsFormulaToMachineEnabled
		{
			get { return m_isFormulaToMachineEnabled; }
			set
			{
				CheckFormulaDefinition(HasFormulaToMachineDefinition);
				m_isFormulaToMachineEnabled = value;
				if (m_isFormulaToMachineEnabled)
				{
					ResetFormulaEnableFlag();
					m_toMachineGetter = () => Metadata.FormulaToMachine;
				}
			}
		}

		public bool HasFormulaDefinition
		{
			get { return Metadata.HasFormula; }
		}

		public bool IsFormulaEnabled
		{
			get { return m_isFormulaEnabled; }
			set 
			{
				CheckFormulaDefinition(HasFormulaDefinition);
				m_isFormulaEnabled = value;
				if (m_isFormulaEnabled)
				{
					// Setting the separate flags to false does not call ResetFormulaEnableFlag, so
					// these calls do not loop back into this setter.
					if (HasFormulaToHumanDefinition) IsFormulaToHumanEnabled = false;
					if (HasFormulaToMachineDefinition) IsFormulaToMachineEnabled = false;
					m_toHumanGetter = () => Metadata.Formula.ToHuman;
					m_toMachineGetter = () => Metadata.Formula.ToMachine;
				}
			}
		}

		public string						FormulaToMachineErrorMessage
		{
			get; private set;
		}

		public string						FormulaToHumanErrorMessage
		{
			get; private set;
		}


		/// <summary>
		/// Returns whatever TryCalculateHumanValue produced and discards its success flag;
		/// FormulaToHumanErrorMessage tells whether the result is valid.
		/// </summary>
		public object HumanValue
		{
			get
			{
				object output;
				TryCalculateHumanValue(out output);
				return output;
			}
		}
		
		delegate RuntimeMetadataFormulaItem FormulaItemGetter();

		protected BaseRuntimeFundamental(XYMDocument ownerDocument, XYMBaseNamedInstance xymInstance, string ownerSourceFile, BaseRuntimeInstance parent, XYMFundamental fundamental, RuntimeEntityType entityType)
			: base(ownerDocument, xymInstance, ownerSourceFile, parent, entityType)
		{
			m_fundamental = fundamental;
			// The size string from the document's type size table is looked up by TypeName and
			// parsed with the invariant culture. RetrieveFwFundamentalDataType then chooses the
			// firmware type, the software type and the three converters for that name and size.
			m_fundamentalSize = Convert.ToInt32(OwnerDocument.FundamentalTypeSizeCollection.GetItem(TypeName).Size, CultureInfo.InvariantCulture);
			m_fwDataType = FundamentalTypeValueConverter.RetrieveFwFundamentalDataType(m_fundamental.TypeName, m_fundamentalSize, out m_swDataType,
				out m_fromBufferToValue, out m_fromValueToBuffer, out m_fromObjectToCustomValue);
		}

		private static void CheckMapDefinition(bool hasMapDefinition)
		{
			if (!hasMapDefinition) { throw new XYMException("Current implementation doesn't supply a map definition."); }
		}

		private static void CheckMapActivation(bool isActivated)
		{
			if (!isActivated) { throw new XYMException("Map modality is not currently activated."); }
		}

		private string							GetMapValueName()
		{
			CheckMapActivation(IsMapEnabled);
			// The result of TrySetValue is not returned, so callers learn of a failure only
			// through MapErrorMessage, which is updated on the next line.
			Metadata.Map.RuntimeEnumEngine.TrySetValue(Value);
			m_mapErrorMessage = Metadata.Map.RuntimeEnumEngine.ErrorMessage;
			return Metadata.Map.RuntimeEnumEngine.ValueName;
		}

		private static void CheckFormulaDefinition(bool isDefined)
		{
			if (!isDefined) { throw new XYMException("There isn't a valid formula definition for the current instance."); }
		}

		private void ResetFormulaEnableFlag()
		{
			// Only touches the combined flag when a combined formula exists, because that setter
			// throws otherwise.
			if(HasFormulaDefinition) IsFormulaEnabled = false;
		}

		private object							AdaptHumanValueNature(object humanValue)
		{
			return m_fromObjectToCustomValue(humanValue);
		}


		protected override string					GetTypeName()
		{
			return m_fundamental.TypeName;
		}

		protected override byte[]					ConvertToBuffer(object value, XYMEndianness endianness, int byteSize)
		{
			return m_fromValueToBuffer(value, endianness, byteSize);
		}

		protected override object					ConvertToValue(byte[] rawValue, XYMEndianness endianness, int byteSize)
		{
			return m_fromBufferToValue(rawValue, endianness, byteSize);
		}

		protected override int						GetInstanceSize()
		{
			return FundamentalSize;
		}


		/// <summary>
		/// Value is overwritten only when the engine accepts the name, while the error message is
		/// refreshed in either case.
		/// </summary>
		public bool TrySetMapValueName(string value)
		{
			CheckMapActivation(IsMapEnabled);
			bool result = Metadata.Map.RuntimeEnumEngine.TrySetValueName(value);
			if (result)	Value = Metadata.Map.RuntimeEnumEngine.Value;
			m_mapErrorMessage = Metadata.Map.RuntimeEnumEngine.ErrorMessage;
			return result;
		}

		public bool TryCalculateHumanValue(out object output)
		{
			if (IsFormulaToHumanEnabled || IsFormulaEnabled)
			{
				double tempOutput;
				// The conversion uses the current culture, so a string Value is parsed with the
				// thread's number format.
				double input = Convert.ToDouble(Value, CultureInfo.CurrentCulture);
				bool success = m_toHumanGetter().TryCalculate(input, out tempOutput);
				// output is always set from tempOutput, even when the calculation fails, so the
				// return value and the error message are what mark failure.
				output = AdaptHumanValueNature(tempOutput);
				FormulaToHumanErrorMessage = m_toHumanGetter().CalculationErrorMessage;
				return success;
			}
			throw new XYMException(FORMULA_DISABLED);
		}

		public bool TryCalculateMachineValue(object input)
		{
			if (IsFormulaToMachineEnabled || IsFormulaEnabled)
			{
				double convertedInput = Convert.ToDouble(input, CultureInfo.CurrentCulture);
				double expectedPhysicalValue;
				bool success = m_toMachineGetter().TryCalculate(convertedInput, out expectedPhysicalValue);
				if (success)
				{
					// Value changes only on success; on failure it keeps its previous content, and
					// the reason is left in FormulaToMachineErrorMessage.
					this.Value = expectedPhysicalValue;
				}
				FormulaToMachineErrorMessage = m_toMachineGetter().CalculationErrorMessage;
				return success;
			}
			throw new XYMException(FORMULA_DISABLED);
		}
	}
}
