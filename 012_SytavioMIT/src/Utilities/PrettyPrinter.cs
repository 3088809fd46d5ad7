/*
 * Renders an ISettings object as readable text by reflecting over its public properties. Print
 * writes the general information block first. Every property not typed ISettingsInfo is then split
 * at its first underscore into a category and a name, and its value is formatted according to
 * marker attributes. Finally the settings are printed grouped by category, in order of first
 * appearance. The three attribute classes carry no data and only mark properties for hex, array or
 * truncated formatting. SettingsInfo also uses PrintArray to format its arrays.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;
using System.Text;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Utilities;

namespace Sytavio.MIT.Utilities
{
    /// <summary>
    /// Marks a property to print as uppercase hex with a 0x prefix when its type is byte, ushort or
    /// uint, or a nullable form of these.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class HexadecimalRepresentation : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ArrayRepresentation : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class TruncateRepresentation : Attribute
    {
    }

    public static class PrettyPrinter
    {
        public static string Print(ISettings settings)
        {
            ArrayList arrayList = new ArrayList(); // an array of categorized settings
            StringBuilder sb = new StringBuilder();

            if (settings.General_Information != null)
            {
                sb.AppendLine("GENERAL INFORMATION:");
                sb.AppendLine(settings.General_Information.ToString());
                sb.AppendLine();
            }
            // store everything in a proper data structure
            foreach (PropertyInfo property in settings.GetType().GetProperties()) // for every setting from that type of settings
            {
                //categorize
                if (property.PropertyType != typeof(ISettingsInfo))
                {
                    CategorizedSetting setting = new CategorizedSetting();
                    // Each property name must contain an underscore; without one, index 1 does not
                    // exist and Print throws IndexOutOfRangeException. Example:
                    // General_OperatingBaudRate gives category General and name OperatingBaudRate.
                    setting.category = property.Name.Split(new[] {'_'}, 2)[0];
                    setting.name = property.Name.Split(new[] {'_'}, 2)[1];

                    // Null is checked first, so no marker attribute is applied to a null value.
                    if (property.GetValue(settings, null) == null)
                    {
                        setting.val = "null";
                    }
                    else if (property.GetCustomAttributes(typeof (HexadecimalRepresentation), false).Length > 0)
                    {
                        // Nullable types have their own full names, so both forms are listed.
                        // Example: byte 10 prints as 0x0A, and uint 255 prints as 0x000000FF.
                        StringDictionary map = new StringDictionary();
                        map.Add(typeof(byte).FullName, "{0:X2}");
                        map.Add(typeof(byte?).FullName, "{0:X2}");
                        map.Add(typeof(ushort).FullName, "{0:X4}");
                        map.Add(typeof(ushort?).FullName, "{0:X4}");
                        map.Add(typeof(uint).FullName, "{0:X8}");
                        map.Add(typeof(uint?).FullName, "{0:X8}");

                        // Types not in the map fall back to plain ToString even when the hex
                        // attribute is present.
                        if (map.ContainsKey(property.PropertyType.FullName))
                            setting.val = "0x" + string.Format(map[property.PropertyType.FullName],
                                                               property.GetValue(settings, null)).ToUpper();
                        else
                            setting.val = property.GetValue(settings, null).ToString();
                    }
                    else if (property.GetCustomAttributes(typeof (ArrayRepresentation), false).Length > 0)
                    {
                        // The cast requires the marked property to hold an array; otherwise it
                        // throws InvalidCastException.
                        Array array = (Array) property.GetValue(settings, null);
                        setting.val = PrintArray(array);
                    }
                    else if (property.GetCustomAttributes(typeof (TruncateRepresentation), false).Length > 0)
                    {
                        // Text longer than 10 characters keeps its first 10 followed by three
                        // dots, so ABCDEFGHIJKL prints as ABCDEFGHIJ... while ABCDEFGHIJ prints
                        // unchanged.
                        string val = Convert.ToString(property.GetValue(settings, null));
                        if (val.Length > 10)
                        {
                            setting.val = val.Substring(0, 10) + "...";
                        }
                        else
                        {
                            setting.val = val;
                        }
                    }
                    else
                    {
                        // Convert.ToString uses the current culture, so formatted numbers may
                        // differ between machines.
                        setting.val = Convert.ToString(property.GetValue(settings, null));
                    }

                    arrayList.Add(setting);
                }
            }

            // Categories are kept in order of first appearance, but GetProperties does not
            // guarantee an order, so category order can vary.
            ArrayList categories = new ArrayList();
            // categorize settings
            foreach (CategorizedSetting setting in arrayList)
                if (!categories.Contains(setting.category))
                    categories.Add(setting.category);
            // add settings by category 
            foreach (string category in categories)
            {
                // Prints the category name, then each of its settings on a new line indented four
                // spaces as name = value.
                sb.Append(category);
                foreach (CategorizedSetting setting in arrayList)
                {
                    if (setting.category == category)
                        sb.Append(Environment.NewLine + "    " + setting.name + " = " + setting.val);
                }
                sb.Append(Environment.NewLine);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Adds a comma before every element and then drops the first character. Example: {1,2,3}
        /// becomes ,1,2,3 and then [1,2,3]; an empty array yields [].
        /// </summary>
        public static string PrintArray(Array array)
        {
            var sb = new StringBuilder();
            foreach (var el in array)
                sb.AppendFormat(",{0}", el);
            var result = sb.ToString();
            if (result.Length > 0)
                result = "[" + result.Substring(1) + "]";
            else
                result = "[]";
            return result;
        }
    }

}
