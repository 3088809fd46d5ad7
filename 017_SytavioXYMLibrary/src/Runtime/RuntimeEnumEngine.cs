/*
 * Translates between enum names and numeric values using two index-aligned lists, where the name
 * at position i belongs to the value at position i. The lists come either from an enum's value
 * collection or from runtime metadata elements. The setters keep the current value and name in
 * step and record failures in ErrorMessage rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Sytavio.XYMLibrary.Properties;
namespace Sytavio.XYMLibrary.Runtime {
    public class RuntimeEnumEngine {
        public static string UNDEFINED_NAME_VALUE = "undefined";

        #region FIELDS

        private string m_valueName;
        private long m_value;
        private List<long> m_valueList;
        private List<string> m_nameList;

        #endregion FIELD

        #region PROPERTIES

        internal String ValueName {
            get { return m_valueName; }
            private set {
                m_valueName = value;
            }
        }

        /// <summary>
        /// Recomputes the name only when the value changes or no name is set yet, so the first
        /// assignment still fills in a name, even for 0.
        /// </summary>
        internal long Value {
            get { return m_value; }
            private set {
                if (m_value != value || String.IsNullOrEmpty(m_valueName)) {
                    m_value = value;
                    m_valueName = DetectValueName(value, m_valueList, m_nameList);
                }
            }
        }


        internal String[] ValueNames {
            get { return m_nameList.ToArray(); }
        }

        internal String ErrorMessage {
            get;
            private set;
        }

        #endregion

        #region CTORS

        private RuntimeEnumEngine() {
            m_valueList = new List<long>();
            m_nameList = new List<string>();
        }

        internal RuntimeEnumEngine(IList<XYMEnumValue> enumValues)
            : this() {
            for (int i = 0; i < enumValues.Count; i++) {
                m_nameList.Add(enumValues[i].Name);
                m_valueList.Add(enumValues[i].Value);
            }
        }

        /// <summary>
        /// Names come from MEANING items and values from VALUE_MACHINE items, appended as found.
        /// Pairing is by position, so each element needs exactly one of each for the lists to stay
        /// aligned.
        /// </summary>
        internal RuntimeEnumEngine(RuntimeMetadataProperty mapMetadataProperty)
            : this() {
            foreach (RuntimeMetadataItem elementItem in mapMetadataProperty.Metadata.Items) {
                if (elementItem.Name == RuntimeMetadata.ELEMENT) {
                    foreach (RuntimeMetadataProperty elementProperty in elementItem.Properties) {
                        foreach (RuntimeMetadataItem meaningOrValueMachineItem in elementProperty.Metadata.Items) {
                            if (meaningOrValueMachineItem.Name == RuntimeMetadata.MEANING) {
                                m_nameList.Add(meaningOrValueMachineItem.CurrentProperty.Value);
                            }
                            else if (meaningOrValueMachineItem.Name == RuntimeMetadata.VALUE_MACHINE) {
                                m_valueList.Add(Convert.ToInt64(meaningOrValueMachineItem.CurrentProperty.Value, CultureInfo.InvariantCulture));
                            }
                        }
                    }
                }
            }
        }

        #endregion CTORS

        #region METHODS

        /// <summary>
        /// Returns the value for the first name that matches by ordinal, case-sensitive equality.
        /// An unknown name throws, which TrySetValueName turns into a false result.
        /// </summary>
        private static long DetectValue(string value, IList<long> availableValues, IList<string> availableNameValues) {
            long returnValue = 0L;
            bool searchOn = false;
            for (int i = 0; i < availableNameValues.Count && !searchOn; i++) {
                if (availableNameValues[i] == value) {
                    returnValue = availableValues[i];
                    searchOn = true;
                }
            }
            if (!searchOn) {
                throw new XYMException(Resources.ERROR_ENUM_VALUE);
            }
            return returnValue;
        }

        /// <summary>
        /// The first matching value wins, so with duplicates A = 1 and B = 1 the value 1 reads as
        /// A. Unmatched values give "undefined".
        /// </summary>
        private static string DetectValueName(long value, IList<long> availableValues, IList<string> availableNameValues) {
            string returnValue = RuntimeEnumEngine.UNDEFINED_NAME_VALUE;
            for (int i = 0; i < availableValues.Count; i++) {
                if (availableValues[i] == value) {
                    returnValue = availableNameValues[i];
                    break;
                }
            }

            return returnValue;
        }

        internal bool TrySetValueName(string value) {
            bool success = true;
            ErrorMessage = null;
            // Setting the current name again is a successful no-op.
            if (ValueName != value) {
                try {
                    // Writes the field directly rather than through Value, so an alias keeps the
                    // chosen name. With A = 1 and B = 1, choosing B leaves the name B instead of
                    // recomputing A.
                    m_value = DetectValue(value, m_valueList, m_nameList);
                    ValueName = value;
                }
                catch (Exception ex) {
                    ErrorMessage = ex.Message;
                    success = false;
                }
            }
            return success;
        }

        /// <summary>
        /// Convert.ToInt64 with the invariant culture accepts numbers and numeric strings. Failures
        /// such as a non-numeric string are caught and reported through ErrorMessage, leaving the
        /// value and name unchanged. Unlike TrySetValueName, this does not clear ErrorMessage on
        /// success.
        /// </summary>
        internal bool TrySetValue(object value) {
            bool success = true;
            try {
                Value = Convert.ToInt64(value, CultureInfo.InvariantCulture);
            }
            catch (Exception ex) {
                ErrorMessage = ex.Message;
                success = false;
            }
            return success;
        }

        #endregion METHODS
    }
}
