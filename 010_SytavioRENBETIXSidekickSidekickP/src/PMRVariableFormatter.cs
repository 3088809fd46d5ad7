/*
 * Turns raw readings of monitored variables into display strings. DisplayValue picks a path by
 * reference type: symbols show their address in hex and decimal, pointers describe the symbol they
 * refer to on a connected board, and all other variables go through PMRValuesFormatter. That
 * method narrows the reading to its data type, scales it to an engineering value, and then prefers
 * an enumeration name over a number formatted in the variable's show mode. String-typed variables
 * instead decode the bytes of a remote control item as ASCII. The enumeration lookups all filter
 * the shared list Program.EnumItemDisplay.
 */
using System.Linq;
using System.Text;
using System;
using System.Collections.Generic;
using Soldenix.Wg.Lpd.Daas;
using Sytavio.RENBETIX.Symbol;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    using DataType = IHostInterface.DataType;
    using ReferenceType = IHostInterface.ReferenceType;
    using ShowMode = IHostInterface.ShowMode;

    class PMRVariableFormatter
    {
        /// <summary>
        /// Builds a label suffix with a leading space, such as " (Symbol)", so it can be appended
        /// directly to a name; every other reference type yields an empty string.
        /// </summary>
        public static string DisplayName(ReferenceType type)
        {
            string typeName = string.Empty;
            switch (type)
            {
                case ReferenceType.Symbol: typeName += " (Symbol)"; break;
                case ReferenceType.Pointer: typeName += " (Pointer)"; break;
            }
            return typeName;
        }

        /// <summary>
        /// The numeric value is only used in the default branch; the symbol and pointer formatters
        /// work from the variable's own address fields.
        /// </summary>
        public static string DisplayValue(MonitoredVariable pmr, double value)
        {
            string pmrValue = string.Empty;

            // Any exception from the formatters is swallowed, so the caller gets whatever pmrValue
            // held at that moment, which is the empty string when a formatter itself fails.
            try
            {
                switch (pmr.RefType)
                {
                    case ReferenceType.Symbol: pmrValue = SymbolValuesFormatter(pmr); break;
                    case ReferenceType.Pointer: pmrValue = PointerValuesFormatter(pmr); break;
                    default:
                        pmrValue = PMRValuesFormatter(pmr, value);
                        // Units are dropped when nothing was formatted, so the result is never a
                        // bare unit. For example, code "P1", value "12.50" and units "bar" give
                        // "P1 : 12.50 bar", while code "-" gives "12.50 bar".
                        string units = string.IsNullOrEmpty(pmrValue) ? string.Empty : pmr.Units;
                        if ((pmr.Code != "-") && (!string.IsNullOrEmpty(pmr.Code)))
                        {
                            if (string.IsNullOrEmpty(units))
                                pmrValue = string.Format("{0} : {1}", pmr.Code,
                                                                    pmrValue);
                            else
                                pmrValue = string.Format("{0} : {1} {2}", pmr.Code,
                                                                   pmrValue,
                                                                   units);
                        }
                        else
                            pmrValue = string.IsNullOrEmpty(units) ? pmrValue :
                                                                     string.Format("{0} {1}", pmrValue,
                                                                                              units);
                        break;
                }
            }
            catch (Exception) { }
            return pmrValue;
        }

        private static string PMRValuesFormatter(MonitoredVariable var, double varValue)
        {
            double variableEngValue = 0;
            string formattedValue = string.Empty;

            // String variables ignore the numeric value entirely and read their text from the
            // remote control item instead.
            if (var.Type != DataType.DataType_String)
            {
                // The enumeration lookup below uses this narrowed raw value, not the scaled
                // engineering value, so enum entries must be keyed on raw readings.
                varValue = GetVariableValueByType(varValue, var.Type);
                variableEngValue = getEngValue(var, varValue);

                if (!string.IsNullOrEmpty(var.EnumerationName) && var.EnumerationName != "(Empty)")
                {
                    string enumValue = getEnumDisplayName(var.EnumerationName, var.ServiceData, varValue);
                    // An empty display name counts as no match and falls back to the numeric
                    // formatting.
                    formattedValue = enumValue != string.Empty ? enumValue : GetFormattedValue(var, variableEngValue);
                }
                else
                    formattedValue = GetFormattedValue(var, variableEngValue);
            }
            else
            {
                // The static collection is searched first, and the dynamic one only when that
                // lookup yields null; if both are null the result is an empty string.
                RemoteControlItem rci = RCICollection.StaticCollection[var.Name];
                //if not found try the dynamic list
                if (rci == null)
                {
                    rci = RCICollection.DynamicCollection[var.Name];
                }
                formattedValue = GetAsciiStringPMRValue(rci);
            }
            return formattedValue;
        }

        private static string GetFormattedValue(MonitoredVariable var, double variableEngValue)
        {
            string formattedValue = string.Empty;

            // Rounding happens before any show mode is applied. With ValPrecision 2, a value of
            // 3.14159 becomes 3.14 and prints as "3.14"; with precision 0 the value is rounded to
            // a whole number and printed without decimals.
            double roundedValue = Math.Round(variableEngValue, var.ValPrecision);

            switch (var.ShowMode)
            {
                // Binary output uses a bit width of Size * 8 taken from the variable.
                case ShowMode.ShowMode_Bin:
                    CustomType customType = getCustomType(var, roundedValue);
                    formattedValue = customType.ToString("b", null) + " Bin";
                    break;
                case ShowMode.ShowMode_Dec:
                case ShowMode.ShowMode_Ascii:
                    // Decimal and ASCII modes format the same way as ShowMode_None.
                    formattedValue = var.ValPrecision == 0 ? Math.Truncate(roundedValue).ToString() : roundedValue.ToString("F" + var.ValPrecision.ToString());
                    break;
                case ShowMode.ShowMode_Hex:
                    // Hex output is zero-padded to two digits per byte of the variable's Size.
                    formattedValue = Format(var.Type, var.Size, roundedValue);
                    formattedValue += " Hex";
                    break;
                case ShowMode.ShowMode_None:
                    formattedValue = var.ValPrecision == 0 ? Math.Truncate(roundedValue).ToString() : roundedValue.ToString("F" + var.ValPrecision.ToString());
                    break;
            }

            return formattedValue;
        }

        private static string getEnumDisplayName(string enum_name, string serviceData, double varValue)
        {
            IEnumerable<EnumerationItem> enumList = GetEnumerationItems(enum_name, serviceData, varValue);
            // Only the first matching entry is used; Count() enumerates the whole filtered query
            // before ElementAt takes the first item.
            string itemDisplayName = enumList != null && enumList.Count() > 0 ? enumList.ElementAt(0).ItemDisplayName : string.Empty;

            return itemDisplayName;
        }

        public static string getEnumItemCode(string enum_name, string serviceData, double varValue)
        {
            IEnumerable<EnumerationItem> enumList = GetEnumerationItems(enum_name, serviceData, varValue);
            string code = enumList != null && enumList.Count() > 0 ? enumList.ElementAt(0).Code : string.Empty;

            return code;
        }

        public static string getEnumItemDescription(string enum_name, string serviceData, double varValue)
        {
            IEnumerable<EnumerationItem> enumList = GetEnumerationItems(enum_name, serviceData, varValue);
            string description = enumList != null && enumList.Count() > 0 ? enumList.ElementAt(0).Description : string.Empty;

            return description;
        }

        private static IEnumerable<EnumerationItem> GetEnumerationItems(string enum_name, string serviceData, double varValue)
        {
            // An entry matches only when its name, its service data and its value all agree; the
            // value is compared as a double, so a reading of 3 matches an entry stored as 3.0.
            IEnumerable<EnumerationItem> enumList = Program.EnumItemDisplay.Where(enumeration => enumeration.Name == enum_name && enumeration.Value == varValue && enumeration.ServiceData == serviceData);

            return enumList;
        }

        /// <summary>
        /// Reverses the raw byte order before decoding, so the bytes of "ABC" come out as "CBA".
        /// Bytes above 0x7F decode to '?' under ASCII, and a null item or an empty array gives an
        /// empty string.
        /// </summary>
        public static string GetAsciiStringPMRValue(RemoteControlItem thisRCI)
        {
            string asciValue = "";
            if (thisRCI != null)
            {
                byte[] rawData = thisRCI.InternalValueArray;
                if (rawData != null && rawData.Length > 0)
                {
                    //reverse the bytes
                    byte[] rev = new byte[rawData.Length];
                    for (int i = 0; i < rawData.Length; i++)
                    {
                        rev[i] = rawData[(rawData.Length - (i + 1))];
                    }
                    rawData = rev;

                    Char[] thisChar = new Char[Encoding.ASCII.GetCharCount(rawData, 0, rawData.Length)];
                    Encoding.ASCII.GetChars(rawData, 0, rawData.Length, thisChar, 0);
                    asciValue = new string(thisChar);
                }
            }
            return asciValue;
        }

        /// <summary>
        /// Wraps the rounded value in a CustomType with a bit width of Size * 8; types other than
        /// the six integer types leave it null.
        /// </summary>
        private static CustomType getCustomType(MonitoredVariable var, double variableObjectValue)
        {
            CustomType customType = null;
            switch (var.Type)
            {
                case DataType.DataType_UInt8: customType = new CustomType((byte)variableObjectValue, DataType.DataType_UInt8, var.Size * 8); break;
                case DataType.DataType_Int8: customType = new CustomType((byte)variableObjectValue, DataType.DataType_Int8, var.Size * 8); break;
                case DataType.DataType_UInt16: customType = new CustomType((UInt16)variableObjectValue, DataType.DataType_UInt16, var.Size * 8); break;
                case DataType.DataType_Int16: customType = new CustomType((short)variableObjectValue, DataType.DataType_Int16, var.Size * 8); break;
                case DataType.DataType_UInt32: customType = new CustomType((UInt32)variableObjectValue, DataType.DataType_UInt32, var.Size * 8); break;
                case DataType.DataType_Int32: customType = new CustomType((Int32)variableObjectValue, DataType.DataType_Int32, var.Size * 8); break;
            }
            return customType;
        }

        /// <summary>
        /// Only direct variables are scaled; every other kind is returned unchanged. For example,
        /// raw 500 with multiplier 0.1 and offset -40 gives 10. Inverse ratio with raw 4,
        /// multiplier 100 and offset 0 gives 25. A zero reading in inverse mode returns
        /// Double.MaxValue instead of an infinity.
        /// </summary>
        public static double getEngValue(MonitoredVariable var, double varValue)
        {
            double variableEngValue = varValue;
            if (var.VariableReferenceType == IHostInterface.VariableType.VariableType_Direct)
            {
                if (var.InverseRatio == false)
                    variableEngValue = varValue * var.ValMultiplier + var.ValOffSet;
                else if (varValue != 0)
                    variableEngValue = (1 / (varValue)) * var.ValMultiplier + var.ValOffSet;
                else
                    variableEngValue = Double.MaxValue;
            }
            return variableEngValue;
        }

        public static string SymbolValuesFormatter(MonitoredVariable var)
        {
            string symbolValue = string.Empty;

            // The shown value is the physical address plus the memory offset. For example, address
            // 0x1000, offset 4 and a 2-byte UInt16 give "1004 Hex : 4100".
            double variableObjectValue = Convert.ToDouble(var.PhysicalAddress) + Convert.ToDouble(var.MemoryOffSet);

            symbolValue = Format(var.Type, var.Size, variableObjectValue);
            // The decimal part is the same sum cast to uint, so any fractional part is dropped.
            symbolValue = symbolValue + " Hex : " + (uint)variableObjectValue;
            return symbolValue;
        }

        private static string Format(DataType type, int size, double variableObjectValue)
        {
            string decimal_value = string.Empty;
            // Pads to two hex digits per byte. For example, size 2 and value 255 give "00FF".
            // Negative signed values print in two's complement, so an Int16 of -1 gives "FFFF".
            string format = "{0:X" + (size * 2).ToString() + "}";

            switch (type)
            {
                case DataType.DataType_UInt8: decimal_value = string.Format(format, (byte)variableObjectValue); break;
                case DataType.DataType_Int8: decimal_value = string.Format(format, (SByte)variableObjectValue); break;
                case DataType.DataType_UInt16: decimal_value = string.Format(format, (UInt16)variableObjectValue); break;
                case DataType.DataType_Int16: decimal_value = string.Format(format, (short)variableObjectValue); break;
                case DataType.DataType_UInt32: decimal_value = string.Format(format, (UInt32)variableObjectValue); break;
                case DataType.DataType_Int32: decimal_value = string.Format(format, (Int32)variableObjectValue); break;
                // Float and any other unlisted type are cast to UInt16 before hex formatting.
                default: decimal_value = string.Format(format, (UInt16)variableObjectValue); break;
            }
            return decimal_value;
        }

        public static string PointerValuesFormatter(MonitoredVariable var)
        {
            string strPointerData = "";
            // Takes the last connected board whose id and service data match the variable; if no
            // board matches, Last throws and DisplayValue returns an empty string.
            Sytavio.RENBETIX.Symbol.Symbols symbolsInfo = Program.protocol.ConnectedBoards.Where(b => b.Id == var.Id && b.SWIdentity.ServiceData == var.ServiceData).Last().SymbolVariables;

            if (symbolsInfo.Variables.ContainsKey(var.ReferenceSymbol))
            {
                Variable symbolVar = symbolsInfo.Variables[var.ReferenceSymbol];
                if (symbolVar != null)
                {
                    string format = "{0:X" + (symbolVar.Size * 2).ToString() + "}";
                    // Combines bank and address into a single number (bank × 65536 + address);
                    // when the bank is above zero, only the low 16 bits are printed in hex.
                    long symbolValue = symbolVar.PhysicalAddress + symbolVar.MemoryBank * 65536;
                    strPointerData = symbolVar.MemoryBank > 0 ?
                        string.Format(format, (symbolValue) % 65536) + " Hex - Bank: " + (symbolVar.PhysicalAddress / 65536) + " - " + var.ReferenceSymbol :
                        string.Format(format, symbolValue) + " Hex - Bank: " + symbolVar.MemoryBank + " - " + var.ReferenceSymbol;
                }
            }
            return strPointerData;
        }


        /// <summary>
        /// Narrows a reading to its declared type, truncating any fraction toward zero, so 3.7 as
        /// Int16 gives 3. Float passes through unchanged, and any unlisted type, including String,
        /// yields 0.
        /// </summary>
        public static double GetVariableValueByType(double value, DataType dataType)
        {
            double variableEngValue = 0;
            switch (dataType)
            {
                case DataType.DataType_UInt8: variableEngValue = (byte)value; break;
                case DataType.DataType_Int8: variableEngValue = (SByte)value; break;
                case DataType.DataType_UInt16: variableEngValue = (UInt16)value; break;
                case DataType.DataType_Int16: variableEngValue = (Int16)value; break;
                case DataType.DataType_UInt32: variableEngValue = (UInt32)value; break;
                case DataType.DataType_Int32: variableEngValue = (Int32)value; break;
                case DataType.DataType_Float: variableEngValue = (double)value; break;
            }
            return variableEngValue;
        }
    }
}
