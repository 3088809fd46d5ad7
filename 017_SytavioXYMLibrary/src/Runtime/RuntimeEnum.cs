/*
 * Represents an enum instance stored as an integer whose width comes from the document's
 * fundamental type size table. The constructor resolves the storage type once and keeps the
 * conversion delegates. Names and values are translated by a RuntimeEnumEngine built from the
 * enum's value list, which ValueName and TrySetValueName consult against the instance's Value.
 */
using System;
using System.Globalization;
using Sytavio.XYMLibrary.Properties;
namespace Sytavio.XYMLibrary.Runtime {
    public class RuntimeEnum : BaseRuntimeUserType {

        public static readonly string ENUM_SIZE_NAME_PREFIX = "enum_";

        #region FIELDS

        private XYMEnum m_xymEnum;
        private RuntimeEnumEngine m_runtimeEnumEngine;
        private readonly int m_size;
        private readonly SwFundamentalDataType m_swDataType;
        private readonly FwFundamentalDataType m_fwDataType;
        private readonly FromRawValueToValueDelegate m_fromBufferToValue;
        private readonly FromValueToRawValueDelegate m_fromValueToBuffer;
        private readonly FromObjectValueToCustomValueDelegate _objToCustomValue;

        #endregion

        #region PROPERTIES

        public string ValueName {
            get {return GetValueName();}
        }

        public String[] ValueNames {
            get {return m_runtimeEnumEngine.ValueNames;}
        }

        public String ErrorMessage {
            get { return m_runtimeEnumEngine.ErrorMessage; }
        }

        #endregion

        #region CTORS

        internal RuntimeEnum(XYMDocument ownerDocument, XYMBaseNamedInstance xymInstance, string ownerSourceFile, BaseRuntimeInstance parent, XYMEnum xymEnum)
            : base(ownerDocument, xymInstance, ownerSourceFile, parent, RuntimeEntityType.Enum, xymEnum) {
            m_xymEnum = xymEnum;
            // The enum's type name keys the size table. If the entry's name starts with enum_, it
            // is read as a signed int of the table's size; otherwise the entry's own name picks
            // the type. For enum_2 with size 2 that gives SignedInt backed by Int16, and an
            // unknown name or a size other than 1, 2, 4 or 8 throws here.
            XYMFundamentalTypeSize xymFundamentalType = ownerDocument.FundamentalTypeSizeCollection.GetItem(xymEnum.TypeName);
            m_size = Convert.ToInt32(xymFundamentalType.Size, CultureInfo.InvariantCulture);

            //We get the enum special size declaration of the format
            //enum_1; enum_2; enum_3; enum_4; enum 5; etc where the expected numeric value is after the underscore
            //We assume Enum internal underlying representation is a Int type of nBytes
            string tempTypeName = xymFundamentalType.Name.StartsWith(RuntimeEnum.ENUM_SIZE_NAME_PREFIX) ? FundamentalTypeValueConverter.INT : xymFundamentalType.Name;
            m_fwDataType = FundamentalTypeValueConverter.RetrieveFwFundamentalDataType(tempTypeName, m_size, out m_swDataType, out m_fromBufferToValue, out m_fromValueToBuffer, out _objToCustomValue);
            m_runtimeEnumEngine = new RuntimeEnumEngine(m_xymEnum.EnumValueCollection);
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Pushes the current Value into the engine before reading the name, so the name follows
        /// the stored value. If Value cannot be converted to long, the engine keeps its previous
        /// name.
        /// </summary>
        private string GetValueName() {
            m_runtimeEnumEngine.TrySetValue(Value);
            return m_runtimeEnumEngine.ValueName;
        }

        protected override int GetInstanceSizeWithPadding() {
            return m_size;
        }

        protected override string GetTypeName() {
            return Resources.RUNTIME_NAME_ENUM;
        }

        protected override byte[] ConvertToBuffer(Object value, XYMEndianness endianness, int byteSize) {
            return m_fromValueToBuffer(value, endianness, byteSize);
        }

        /// <summary>
        /// The typed value from the buffer goes through the object converter for the same type,
        /// giving a boxed value of exactly the resolved CLR type.
        /// </summary>
        protected override object ConvertToValue(byte[] rawValue, XYMEndianness endianness, int byteSize) {
            return _objToCustomValue(m_fromBufferToValue(rawValue, endianness, byteSize));
        }

        protected internal override byte[] CustomAdjustEndiannessForBuffer(byte[] buffer, long actualLocation) {
            return FundamentalTypeValueConverter.SwapsBufferBytes(buffer, actualLocation + Location, Size);
        }

        /// <summary>
        /// Only a name known to the engine changes Value. On failure Value stays as it was and
        /// ErrorMessage holds the reason.
        /// </summary>
        public bool TrySetValueName(string value) {
            bool success = m_runtimeEnumEngine.TrySetValueName(value);
            if (success) {
                Value = m_runtimeEnumEngine.Value;
            }
            return success;
        }

        #endregion METHODS
    }
}
