/*
 * Loads an EngineConfiguration from a key-value configuration file and writes one back.
 * CreateFromFile reads every key through INIFile. DictionaryToObject then matches keys to public
 * properties by name, ignoring case, and converts each text value to the property's type. Write
 * goes the other way through ToDictionary, joining string arrays with commas so they split back
 * apart on reading.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Reflection;

namespace PellaTix
{
    public class EcfgFileInterpreter
    {
        public static EngineConfiguration CreateFromFile(String ecfgFilePath)
        {
            if (File.Exists(ecfgFilePath))
            {
                INIFile xp_ecfg = new INIFile(ecfgFilePath);
                return (DictionaryToObject<EngineConfiguration>(xp_ecfg.GetAllValues()));
            }
            else
            {
                throw new Exception(ecfgFilePath + " does not exist");
            }
        }

        static T DictionaryToObject<T>(IDictionary<string, string> dict) where T : new()
        {
            var t = new T();
            PropertyInfo[] properties = t.GetType().GetProperties();
            // Keys with no property of exactly the same name are only logged. This comparison is
            // case-sensitive, so a key that differs only in case is warned about yet still
            // assigned below.
            var result = from ecfgKeys in dict.Keys.Except(properties.Select(p => p.Name)) select ecfgKeys;

            foreach (var ecfgKey in result)
                Trace.WriteLine("ECFG FILE WARNING: " + ecfgKey + " parameter not valid or obsolete for the current dll version");


            foreach (PropertyInfo property in properties)
            {
                try
                {
                    // Properties with no key keep the values new T() gave them; if several keys
                    // differ only in case, the first one found wins.
                    if (dict.Any(x => x.Key.Equals(property.Name, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        var kvp = dict.First(x => x.Key.Equals(property.Name, StringComparison.InvariantCultureIgnoreCase));
                        var propType = t.GetType().GetProperty(property.Name).PropertyType;

                        // Nullable properties convert to their underlying type, e.g. the text "5"
                        // for an int? property becomes the int 5.
                        Type tUnder = Nullable.GetUnderlyingType(propType) ?? propType;

                        object safeValue = null;
                        if (tUnder == typeof(string[]))
                            safeValue = kvp.Value.Split(',');
                        else
                            safeValue = (tUnder.IsEnum) ? Enum.Parse(tUnder, kvp.Value) : Convert.ChangeType(kvp.Value, tUnder);

                        t.GetType().GetProperty(property.Name).SetValue(t, safeValue, null);

                    }
                }
                catch (Exception ex)
                {
                    // Any conversion failure is rethrown with the property name added, which ends
                    // the whole load.
                    throw new Exception(property.Name + " parameter: " + ex.Message);
                }
            }

            return t;
        }

        static IDictionary<String, String> ToDictionary(object source)
        {

            if (source == null)
                throw new ArgumentNullException("source", "Unable to convert object to a dictionary. The source object is null.");

            var dictionary = new Dictionary<string, string>();

            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(source))
                AddPropertyToDictionary(property, source, dictionary);

            return dictionary;
        }

        static void AddPropertyToDictionary(PropertyDescriptor property, object source, Dictionary<string, string> dictionary)
        {
            object value = property.GetValue(source);

            if (property.PropertyType == typeof(string[]) && value != null)
            {
                value = string.Join(",", (string[])value);
            }
            // Null values are stored as empty strings.
            dictionary.Add(property.Name, value != null ? value.ToString() : string.Empty);
        }

        public static void Write(EngineConfiguration ecfg, string path)
        {
            var dic = ToDictionary(ecfg);
            using (StreamWriter outputFile = new StreamWriter(path))
            {
                foreach (var item in dic)
                    outputFile.WriteLine("{0} = {1}", item.Key, item.Value);
            }
        }
    }
}
