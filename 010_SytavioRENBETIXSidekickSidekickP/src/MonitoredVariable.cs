/*
 * Holds the state of one monitored variable as a set of observable properties. Each public
 * property reads and writes the Value of its own PropertyViewModel<T> field. The constructor
 * builds every one of those fields with a name constant from this class and this instance as
 * owner. The constants are what tie a holder to the property it backs, so a property, its field
 * and its constant have to be changed together. UniqueName is the only computed member; it builds
 * a text key from Id, Name and BRName without storing anything.
 */
using System;
using Sytavio.RENBETIX.Sidekick.Common;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// The Serializable attribute applies to field-based runtime serialization, which covers the
    /// PropertyViewModel holder fields below rather than the plain values the properties expose.
    /// </summary>
    [Serializable]
    public class MonitoredVariable : BaseViewModel
    {
        #region constants

        /// <summary>
        /// These names are passed to each PropertyViewModel in the constructor. Each string equals
        /// the name of the public property that holder backs, so renaming a property means changing
        /// its constant too.
        /// </summary>
        public const string DisplayNamePropertyName = "DisplayName";
        public const string DisplayValuePropertyName = "DisplayValue";

        public const string MinValuePropertyName = "MinValue";
        public const string MaxValuePropertyName = "MaxValue";

        /// <summary>
        /// The constant's own name differs from its string: the string follows the public property
        /// VariableReferenceType.
        /// </summary>
        public const string VariableRefTypePropertyName = "VariableReferenceType";
        public const string ServiceDataPropertyName = "ServiceData";

        public const string NamePropertyName = "Name";
        public const string DescriptionPropertyName = "Description";
        public const string ValuePropertyName = "Value";
        public const string CodePropertyName = "Code";
        public const string RefTypePropertyName = "RefType";
        public const string ReferenceSymbolPropertyName = "ReferenceSymbol";
        public const string MemoryOffSetPropertyName = "MemoryOffSet";
        public const string PhysicalAddressPropertyName = "PhysicalAddress";
        public const string TypePropertyName = "Type";
        public const string UnitsPropertyName = "Units";
        public const string ItemsPropertyName = "Items";
        public const string ShowModePropertyName = "ShowMode";

        public const string MinGraphLimitPropertyName = "MinGraphLimit";
        public const string MaxGraphLimitPropertyName = "MaxGraphLimit";
        public const string CheckThresholdPropertyName = "CheckThreshold";
        public const string AcquisitionPeriodPropertyName = "AcquisitionPeriod";
        public const string EnumerationNamePropertyName = "EnumerationName";
        public const string ValPrecisionPropertyName = "ValPrecision";
        public const string ValMultiplierPropertyName = "ValMultiplier";
        public const string ValOffSetPropertyName = "ValOffSet";
        public const string EngUnitValuePropertyName = "EngUnitValue";
        public const string InverseRatioPropertyName = "InverseRatio";
        public const string SizePropertyName = "Size";
        public const string BRNamePropertyName = "BRName";
        public const string ParentIndexPropertyName = "ParentIndex";
        public const string NumberOfBitsPropertyName = "NumberOfBits";
        public const string OrderNumberPropertyName = "OrderNumber";
        /// <summary>
        /// The constant is named after the board field, but its string is "Id" because the holder
        /// backs the public Id property.
        /// </summary>
        public const string BoardPropertyName = "Id";
        public const string OriginPropertyName = "Origin";
        public const string ProductLinePropertyName = "ProductLine";

        public const string IsCalculatedPropertyName = "IsCalculated";
        public const string IsVisiblePropertyName = "IsVisible";
        public const string IsMissingReferenceSymbolPropertyName = "IsMissingReferenceSymbol";

        #endregion

        #region properties

        /// <summary>
        /// Each backing field below is null until the constructor runs. The paired property only
        /// forwards to the holder's Value, so nothing at this level validates, clamps or converts
        /// what is stored.
        /// </summary>
        private PropertyViewModel<string> displayName;
        public string DisplayName
        {
            get { return this.displayName.Value; }
            set { this.displayName.Value = value; }
        }

        private PropertyViewModel<string> displayValue;
        public string DisplayValue
        {
            get { return this.displayValue.Value; }
            set { this.displayValue.Value = value; }
        } 

        /// <summary>
        /// MinValue and MaxValue are separate from MinGraphLimit and MaxGraphLimit further down.
        /// Nothing here checks that a minimum is below its maximum or that Value lies between them.
        /// </summary>
        private PropertyViewModel<double> minValue;
        public double MinValue
        {
            get { return this.minValue.Value; }
            set { this.minValue.Value = value; }
        }

        private PropertyViewModel<double> maxValue;
        public double MaxValue
        {
            get { return this.maxValue.Value; }
            set { this.maxValue.Value = value; }
        }

        private PropertyViewModel<IHostInterface.VariableType> variableReferenceType;
        public IHostInterface.VariableType VariableReferenceType
        {
            get { return this.variableReferenceType.Value; }
            set { this.variableReferenceType.Value = value; }
        }

        private PropertyViewModel<string> serviceData;
        public string ServiceData
        {
            get { return this.serviceData.Value; }
            set { this.serviceData.Value = value; }
        }

        /// <summary>
        /// The field is named board but is exposed as Id. A null value means no board is assigned,
        /// which drops the prefix from UniqueName.
        /// </summary>
        private PropertyViewModel<IHostInterface.BoardId?> board;
        public IHostInterface.BoardId? Id
        {
            get { return this.board.Value; }
            set { this.board.Value = value; }
        }

        private PropertyViewModel<string> name; 
        public string Name
        {
            get { return this.name.Value; }
            set { this.name.Value = value; }
        }

        private PropertyViewModel<string> description; 
        public string Description
        {
            get { return this.description.Value; }
            set { this.description.Value = value; }
        }

        /// <summary>
        /// The field is varValue, but the public name is Value and its holder is registered under
        /// "Value".
        /// </summary>
        private PropertyViewModel<double> varValue;
        public double Value
        {
            get { return this.varValue.Value; }
            set { this.varValue.Value = value; }
        }

        private PropertyViewModel<string> code; 
        public string Code
        {
            get { return this.code.Value; }
            set { this.code.Value = value; }
        }

        private PropertyViewModel<IHostInterface.ReferenceType> refType; 
        public IHostInterface.ReferenceType RefType
        {
            get { return this.refType.Value; }
            set { this.refType.Value = value; }
        }

        private PropertyViewModel<string> referenceSymbol;
        public string ReferenceSymbol
        {
            get { return this.referenceSymbol.Value; }
            set { this.referenceSymbol.Value = value; }
        }

        private PropertyViewModel<int> memoryOffSet; 
        public int MemoryOffSet
        {
            get { return this.memoryOffSet.Value; }
            set { this.memoryOffSet.Value = value; }
        }

        /// <summary>
        /// The address is unsigned, while MemoryOffSet above is a signed int, so the two cannot
        /// hold the same range of values.
        /// </summary>
        private PropertyViewModel<uint> physicalAddress; 
        public uint PhysicalAddress
        {
            get { return this.physicalAddress.Value; }
            set { this.physicalAddress.Value = value; }
        }

        private PropertyViewModel<IHostInterface.DataType> type;
        public IHostInterface.DataType Type
        {
            get { return this.type.Value; }
            set { this.type.Value = value; }
        }

        private PropertyViewModel<string> units; 
        public string Units
        {
            get { return this.units.Value; }
            set { this.units.Value = value; }
        }

        private PropertyViewModel<int> items;
        public int Items
        {
            get { return this.items.Value; }
            set { this.items.Value = value; }
        }

        private PropertyViewModel<IHostInterface.ShowMode> showMode;
        public IHostInterface.ShowMode ShowMode
        {
            get { return this.showMode.Value; }
            set { this.showMode.Value = value; }
        }

        private PropertyViewModel<double> minGraphLimit;
        public double MinGraphLimit
        {
            get { return this.minGraphLimit.Value; }
            set { this.minGraphLimit.Value = value; }
        }

        private PropertyViewModel<double> maxGraphLimit;
        public double MaxGraphLimit
        {
            get { return this.maxGraphLimit.Value; }
            set { this.maxGraphLimit.Value = value; }
        }

        private PropertyViewModel<bool> checkThreshold; 
        public bool CheckThreshold
        {
            get { return this.checkThreshold.Value; }
            set { this.checkThreshold.Value = value; }
        }

        private PropertyViewModel<int> acquisitionPeriod;
        public int AcquisitionPeriod
        {
            get { return this.acquisitionPeriod.Value; }
            set { this.acquisitionPeriod.Value = value; }
        }

        private PropertyViewModel<string> enumerationName;
        public string EnumerationName
        {
            get { return this.enumerationName.Value; }
            set { this.enumerationName.Value = value; }
        }

        private PropertyViewModel<int> valPrecision;
        public int ValPrecision
        {
            get { return this.valPrecision.Value; }
            set { this.valPrecision.Value = value; }
        }

        /// <summary>
        /// ValPrecision, ValMultiplier, ValOffSet and EngUnitValue are stored independently; this
        /// class performs no conversion between Value and EngUnitValue.
        /// </summary>
        private PropertyViewModel<double> valMultiplier;
        public double ValMultiplier
        {
            get { return this.valMultiplier.Value; }
            set { this.valMultiplier.Value = value; }
        }

        private PropertyViewModel<double> valOffSet;
        public double ValOffSet
        {
            get { return this.valOffSet.Value; }
            set { this.valOffSet.Value = value; }
        }

        private PropertyViewModel<double> engUnitValue; 
        public double EngUnitValue
        {
            get { return this.engUnitValue.Value; }
            set { this.engUnitValue.Value = value; }
        }

        private PropertyViewModel<bool> inverseRatio;
        public bool InverseRatio
        {
            get { return this.inverseRatio.Value; }
            set { this.inverseRatio.Value = value; }
        }

        private PropertyViewModel<int> size; 
        public int Size
        {
            get { return this.size.Value; }
            set { this.size.Value = value; }
        }

        private PropertyViewModel<string> bRName; 
        public string BRName
        {
            get { return this.bRName.Value; }
            set { this.bRName.Value = value; }
        }

        private PropertyViewModel<int> parentIndex;
        public int ParentIndex
        {
            get { return this.parentIndex.Value; }
            set { this.parentIndex.Value = value; }
        }

        private PropertyViewModel<int> numberOfBits; 
        public int NumberOfBits
        {
            get { return this.numberOfBits.Value; }
            set { this.numberOfBits.Value = value; }
        }

        private PropertyViewModel<int> orderNumber; 
        public int OrderNumber
        {
            get { return this.orderNumber.Value; }
            set { this.orderNumber.Value = value; }
        }

        private PropertyViewModel<IHostInterface.OriginType> origin; 
        public IHostInterface.OriginType Origin
        {
            get { return this.origin.Value; }
            set { this.origin.Value = value; }
        }

        private PropertyViewModel<IHostInterface.ProductLine> productLine;
        public IHostInterface.ProductLine ProductLine
        {
            get { return this.productLine.Value; }
            set { this.productLine.Value = value; }
        }

        private PropertyViewModel<bool> isCalculated;
        public bool IsCalculated
        {
            get { return this.isCalculated.Value; }
            set { this.isCalculated.Value = value; }
        }

        private PropertyViewModel<bool> isVisible;
        public bool IsVisible
        {
            get { return this.isVisible.Value; }
            set { this.isVisible.Value = value; }
        }

        private PropertyViewModel<bool> isMissingReferenceSymbol; 
        public bool IsMissingReferenceSymbol
        {
            get { return this.isMissingReferenceSymbol.Value; }
            set { this.isMissingReferenceSymbol.Value = value; }
        }

        /// <summary>
        /// A "|" and BRName are appended to Name only when BRName is not the empty string. The
        /// board Id followed by "-" is prefixed only when Id has a value.
        /// </summary>
        public string UniqueName
        {
            get
            {
                // Worked cases: with Id set, Name "Temp" and BRName "", the result is Id's text
                // followed by "-Temp". With BRName "X1", it ends in "-Temp|X1". With Id null, the
                // prefix is dropped, giving "Temp" or "Temp|X1". A null BRName is not equal to
                // string.Empty, so it yields "Temp|" with a trailing bar.
                return Id.HasValue ? string.Format("{0}-{1}", Id, BRName == string.Empty ? Name : Name + "|" + BRName)
                    : (BRName == string.Empty ? Name : Name + "|" + BRName);
            }
        }

        #endregion

        /// <summary>
        /// Every holder is created exactly once here. A new property needs its holder created here
        /// too, or its getter and setter will throw NullReferenceException on first use.
        /// </summary>
        public MonitoredVariable()
        {
            // initialize viewmodels
            variableReferenceType = new PropertyViewModel<IHostInterface.VariableType>(VariableRefTypePropertyName, this);
            serviceData = new PropertyViewModel<string>(ServiceDataPropertyName, this);
            name = new PropertyViewModel<string>(NamePropertyName, this);
            description = new PropertyViewModel<string>(DescriptionPropertyName, this);
            varValue = new PropertyViewModel<double>(ValuePropertyName, this);
            code = new PropertyViewModel<string>(CodePropertyName, this);
            refType = new PropertyViewModel<IHostInterface.ReferenceType>(RefTypePropertyName, this);
            referenceSymbol = new PropertyViewModel<string>(ReferenceSymbolPropertyName, this);
            memoryOffSet = new PropertyViewModel<int>(MemoryOffSetPropertyName, this);
            physicalAddress = new PropertyViewModel<uint>(PhysicalAddressPropertyName, this);
            type = new PropertyViewModel<IHostInterface.DataType>(TypePropertyName, this);
            units = new PropertyViewModel<string>(UnitsPropertyName, this);
            items = new PropertyViewModel<int>(ItemsPropertyName, this);
            showMode = new PropertyViewModel<IHostInterface.ShowMode>(ShowModePropertyName, this);
            minGraphLimit = new PropertyViewModel<double>(MinGraphLimitPropertyName, this);
            maxGraphLimit = new PropertyViewModel<double>(MaxGraphLimitPropertyName, this);
            minValue = new PropertyViewModel<double>(MinValuePropertyName, this);
            maxValue = new PropertyViewModel<double>(MaxValuePropertyName, this);
            checkThreshold = new PropertyViewModel<bool>(CheckThresholdPropertyName, this);
            acquisitionPeriod = new PropertyViewModel<int>(AcquisitionPeriodPropertyName, this);
            enumerationName = new PropertyViewModel<string>(EnumerationNamePropertyName, this);
            valPrecision = new PropertyViewModel<int>(ValPrecisionPropertyName, this);
            valMultiplier = new PropertyViewModel<double>(ValMultiplierPropertyName, this);
            valOffSet = new PropertyViewModel<double>(ValOffSetPropertyName, this);
            displayName = new PropertyViewModel<string>(DisplayNamePropertyName, this);
            displayValue = new PropertyViewModel<string>(DisplayValuePropertyName, this);
            engUnitValue = new PropertyViewModel<double>(EngUnitValuePropertyName, this);
            inverseRatio = new PropertyViewModel<bool>(InverseRatioPropertyName, this);
            size = new PropertyViewModel<int>(SizePropertyName, this);
            bRName = new PropertyViewModel<string>(BRNamePropertyName, this);
            parentIndex = new PropertyViewModel<int>(ParentIndexPropertyName, this);
            numberOfBits = new PropertyViewModel<int>(NumberOfBitsPropertyName, this);
            orderNumber = new PropertyViewModel<int>(OrderNumberPropertyName, this);
            // The holder is typed as a nullable so Id can stay unset; UniqueName relies on
            // HasValue to decide whether to add the board prefix.
            board = new PropertyViewModel<IHostInterface.BoardId?>(BoardPropertyName, this);
            origin = new PropertyViewModel<IHostInterface.OriginType>(OriginPropertyName, this);
            productLine = new PropertyViewModel<IHostInterface.ProductLine>(ProductLinePropertyName, this);
            isCalculated = new PropertyViewModel<bool>(IsCalculatedPropertyName, this);
            isVisible = new PropertyViewModel<bool>(IsVisiblePropertyName, this);
            isMissingReferenceSymbol = new PropertyViewModel<bool>(IsMissingReferenceSymbolPropertyName, this);
        }
    }
}
