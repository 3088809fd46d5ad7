/*
 * Converts command-line value strings into typed objects. Parse chooses a conversion by testing
 * the target type against a fixed chain of cases in this order: a literal "null" for reference
 * types, bool, several enums, MemoryArea and arrays of it, PathAndType arrays, MemoryType arrays,
 * LogLevel, string arrays, other arrays, and finally any type that has a static Parse(string,
 * NumberStyles). Numbers accept a 0x prefix for hexadecimal. Bad input surfaces as
 * ArgumentException, ApplicationException, or the exception thrown by the framework parse call.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Sytavio.MIT.Interfaces.Utilities;
using Sytavio.SRecord;
using Sytavio.MIT.Interfaces;
using Sytavio.RENBETIX.Daas;
using System.Reflection;
using System.Diagnostics;

namespace Sytavio.MIT.Components.Arguments
{
    class ArgumentsParser : IArgumentsParser
    {
        public T Parse<T>(string representation)
        {
            return ((T)Parse(typeof(T), representation));
        }

        public object Parse(Type type, string representation)
        {
            object result = null;
            // The order of the chain matters, because specific array types such as string[] and
            // MemoryArea[] must be caught before the general IsArray case. Nullable<T> counts as a
            // value type, so for int? the text "null" skips this test and is turned into null
            // later by ParseNumbersWithHexRepresentation.
            if (!type.IsValueType && representation != null && representation.ToLower() == "null")    // Not force booleans to have an explicit null representation
                result = null;
            else
                if (type == typeof(bool))
                    result = bool.Parse(representation);
                else
                    if (type == typeof(Sytavio.RENBETIX.Motorola.SRecordFormatCodes))
                        result = Enum.Parse(type, representation);
                    else
                        if (type == typeof(BootActivationFrameProtocol))
                            result = Enum.Parse(type, representation, true);
                        else
                            if (type == typeof(MemoryArea))
                                result = this.ParseMemoryArea(representation);
                            else
                                if (type == typeof(MemoryArea[]))
                                    result = this.ParseMemoryAreaList(representation);
                                else
                                    if (type == typeof(PathAndType[]))
                                        result = this.ParsePathAndType(representation);
                                    else
                                        if (type == typeof(MemoryType[]))
                                            result = this.ParseMemoryTypes(representation);
                                        else
                                            if (type == typeof(LogLevel))
                                                result = this.ParseLogLevel(representation);
                                            else
                                                if (type == typeof(string[]))
                                                    result = this.ParseTasks(representation);
                                                else
                                                    if (type.IsArray)
                                                        result = this.ParseListOfNumbers(type, representation);
                                                    else
                                                        result = this.ParseNumbersWithHexRepresentation(type, representation);

            return result;
        }

        /// <summary>
        /// Splits on ';' and trims each piece, but empty pieces are kept, so "a; ;b" gives three
        /// entries with an empty string in the middle. A null argument returns null.
        /// </summary>
        private object ParseTasks(string argument)
        {
            string[] tasks = null;
            if (argument != null)
            {
                tasks = this.TrimEachString(argument.Split(new Char[] { ';' }));
                if (tasks.Length == 0)
                    tasks = null;
            }
            return tasks;
        }

        private object ParseLogLevel(string representation)
        {
            // Unlike the MemoryType parsing in this class, this call passes no ignore-case flag,
            // so the level name must match its case exactly.
            return Enum.Parse(typeof(LogLevel), representation);
        }

        private object ParseMemoryTypes(string representation)
        {
            // Empty list items are dropped and names are matched without regard to case, so
            // "flashinternal; " gives a single FlashInternal entry.
            string[] values = this.SplitListRepresentation(representation);
            List<MemoryType> list = new List<MemoryType>();
            foreach (string str in values)
            {
                MemoryType memtype = (MemoryType)Enum.Parse(typeof(MemoryType), str, true);
                list.Add(memtype);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Prefixes "=" to the pattern text, producing for example "=[&lt;{A,B},&gt;Path];..." when
        /// MemoryType has the names A and B.
        /// </summary>
        public static string HelpRepresentation()
        {
            return "=" + ArgumentPattern;
        }

        /// <summary>
        /// Entries are separated by ';' and each entry is either "Path" or "Type,Path", with the
        /// type first. "a.srec; FlashInternal,b.srec" gives two items, both targeting
        /// FlashInternal. A null argument returns an empty array.
        /// </summary>
        private PathAndType[] ParsePathAndType(string argument)
        {
            string[] pathsAndTypes = null;
            if (argument != null)
            {
                pathsAndTypes = this.TrimEachString(argument.Split(new Char[] { ';' }));
                if (pathsAndTypes.Length == 0)
                    pathsAndTypes = null;
            }

            if (pathsAndTypes != null)
            {
                System.Collections.ArrayList items = new System.Collections.ArrayList();
                foreach (string current in pathsAndTypes)
                {
                    // Empty entries, such as the one left by a trailing ';', are skipped instead
                    // of rejected.
                    if (current.Length > 0)
                    {
                        PathAndType item = new PathAndType();
                        string[] pathAndType = this.TrimEachString(current.Split(new Char[] { ',' }));
                        // A bare path defaults to FlashInternal. A path that itself contains a
                        // comma splits into more than two parts and is rejected with the pattern
                        // message.
                        if (pathAndType.Length == 1)
                        {
                            item.path = pathAndType[0];
                            item.type = MemoryType.FlashInternal;
                        }
                        else if (pathAndType.Length == 2)
                        {
                            // The type name is matched without regard to case, and an unknown name
                            // makes Enum.Parse throw.
                            item.type = (MemoryType)Enum.Parse(typeof(MemoryType), pathAndType[0], true);
                            if (pathAndType[1].Length > 0)
                                item.path = pathAndType[1];
                            else
                                this.ThrowWithMessageAboutPattern(argument);
                        }
                        else
                            this.ThrowWithMessageAboutPattern(argument);
                        items.Add(item);
                    }
                }
                return (PathAndType[])items.ToArray(typeof(PathAndType));
            }
            return new PathAndType[0];
        }

        // Memory areas are represented as (min_addr,max_addr,type)
        private MemoryArea ParseMemoryArea(string raw_representation)
        {
            // Leading and trailing whitespace is removed first, so the parenthesis check runs on
            // the visible text.
            string representation = raw_representation.Trim();
            this.CheckMemoryAreaStringCorrectness(representation);

            // Trim removes every leading and trailing parenthesis, so "((1,2))" is accepted as
            // well.
            string stripped_repr = representation.Trim(new char[] { '(', ')' });  // MemoryArea("addr", "addr")
            string[] number_representations = stripped_repr.Split(new char[] { ',' });
            // "(0x1000,0xFFFF,FlashInternal)" splits into three parts and becomes an area from
            // 4096 to 65535 of type FlashInternal. The type name here is parsed with case
            // sensitivity, and the two-part form uses MemoryArea's two-argument constructor.
            switch (number_representations.Length)
            {
                case 2: return new MemoryArea(this.ParseUint(number_representations[0]), this.ParseUint(number_representations[1]));
                case 3: return new MemoryArea(this.ParseUint(number_representations[0]),
                                              this.ParseUint(number_representations[1]),
                                              (MemoryType)Enum.Parse(typeof(MemoryType), number_representations[2]));

                // Any other number of parts, such as "(5)" or "(1,2,3,4)", is reported as a
                // parsing problem.
                default:
                    this.ThrowParsingProblem(representation, "MemoryArea must be at least something like \"(0,0)\".");
                    break;
            }
            return null;
        }

        /// <summary>
        /// Builds the help pattern from the MemoryType names at run time, so the help text follows
        /// the enum; Remove drops the trailing comma left by the loop.
        /// </summary>
        private static string ArgumentPattern
        {
            get
            {
                StringBuilder memTypes = new StringBuilder();
                foreach (string memtype in Enum.GetNames(typeof(MemoryType)))
                    memTypes.Append(memtype + ",");

                string m = "{" + memTypes.ToString().Remove(memTypes.Length - 1, 1) + "}";
                return "[<" + m + ",>Path];...";
            }
        }


        /// <summary>
        /// Appends each object's ToString followed by the separator, then cuts the last separator
        /// off. An empty array gives an empty string.
        /// </summary>
        private string JoinIntoString(Array objects, string separator)
        {
            if (objects.Length > 0)
            {
                StringBuilder res = new StringBuilder();
                foreach (object o in objects)
                {
                    res.Append(o.ToString() + separator);
                }
                return res.ToString().Remove(res.Length - separator.Length, separator.Length);
            }
            return string.Empty;
        }

        private void ThrowWithMessageAboutPattern(string argument)
        {
            throw new ArgumentException(string.Format("Malformed argument: {0}. This argument must respect the following pattern {1}.", argument, ArgumentPattern));
        }

        /// <summary>
        /// Returns a new array of the same length, leaving the input array unchanged.
        /// </summary>
        private string[] TrimEachString(string[] items)
        {
            string[] res = new string[items.Length];
            for (uint i = 0; i < items.Length; ++i)
                res[i] = items[i].Trim();
            return res;
        }

        // Lists are represented like (1;2;3)
        private object ParseListOfNumbers(Type type, string representation)
        {
            // Outer parentheses are optional, because Trim strips them only when present. For
            // int[], "(1; 0x10;)" gives [1, 16], with each element parsed as the array's element
            // type and empty items dropped.
            string[] numbers = this.SplitListRepresentation(representation.Trim().Trim(new char[] { '(', ')' }));
            Trace.Assert(type.IsArray);
            // Creates the array at exactly the number of non-empty items, so every index is filled
            // by the loop below.
            Array result = Activator.CreateInstance(type, new Object[] { numbers.Length }) as Array;  // Array instance of given len
            Type elem_type = type.GetElementType();  // String representations become array elements of the right type
            for (int i = 0; i < numbers.Length; ++i) 
                result.SetValue(this.ParseNumbersWithHexRepresentation(elem_type, numbers[i]), i);
            return result;
        }

        private string[] SplitListRepresentation(string representation)
        {
            // Empty and whitespace-only pieces are discarded, so an empty representation yields an
            // empty array.
            string[] numbers = representation.Split(new char[] { ';' });
            List<string> result = new List<string>();
            foreach (string n in numbers)
            {
                string trimmed = n.Trim();
                if (trimmed.Length > 0) result.Add(trimmed);
            }
            return result.ToArray();
        }

        private object ParseMemoryAreaList(string representation)
        {
            // Areas are separated by ';' because commas are already used inside each area, for
            // example "(0,0xFF);(0x100,0x1FF,FlashInternal)".
            string[] areas = this.SplitListRepresentation(representation);
            List<MemoryArea> result = new List<MemoryArea>();
            foreach (string area_repr in areas)
                result.Add(this.ParseMemoryArea(area_repr));
            return result.ToArray();
        }

        /// <summary>
        /// Finds the type's Parse(string, NumberStyles) by reflection before looking at the text,
        /// so a type without that method fails even for "null". The "0x" prefix is matched without
        /// regard to case and removed, so "0X1F" parsed as a byte gives 31. Every failure,
        /// including null input, is rethrown as an ApplicationException that wraps the original.
        /// </summary>
        private object ParseNumbersWithHexRepresentation(Type type, string numberRepresentation)
        {
            try
            {
                object result = null;
                MethodInfo method = this.GetParsingMethod(type);
                string representation = numberRepresentation.Trim();
                if (representation.ToLower() == "null")
                    result = null;
                else if (representation.ToLower().StartsWith("0x"))
                {  // Hexadecimal with 0x representation
                    result = method.Invoke(null, new Object[] { representation.Remove(0, "0x".Length), 
                                                                                System.Globalization.NumberStyles.AllowHexSpecifier });
                }
                else
                {
                    // NumberStyles.Number also allows a sign, surrounding whitespace, thousands
                    // separators and a decimal point, interpreted under the current culture.
                    result = method.Invoke(null, new Object[] { representation, 
                                                                                System.Globalization.NumberStyles.Number });
                }
                return result;
            }
            catch (Exception e)
            {
                throw new ApplicationException(string.Format("The hexadecimal representation for the parameter value '{0}' not valid.", numberRepresentation), e);
            }
        }

        private MethodInfo GetParsingMethod(Type type)
        {
            Type realtype = type;
            // A Nullable such as int? is unwrapped so that int's Parse is used; the boxed result
            // can still be stored as int?.
            if (Nullable.GetUnderlyingType(type) != null) realtype = Nullable.GetUnderlyingType(type);
            MethodInfo[] methods = realtype.GetMethods(BindingFlags.Static | BindingFlags.Public);
            MethodInfo resulting_method = null;
            // Only public static methods are searched, and if several overloads match, the last
            // one returned by GetMethods is kept.
            foreach (MethodInfo method in methods)
                if (method.Name == "Parse" && method.GetParameters().Length == 2 && method.GetParameters()[1].ParameterType == typeof(System.Globalization.NumberStyles))
                    resulting_method = method;
            if (resulting_method == null)
                throw new ArgumentException(string.Format("Impossible to find a correct parsing function for type {0}", realtype));
            return resulting_method;
        }

        private void CheckMemoryAreaStringCorrectness(string representation)
        {
            // Receives text that is already trimmed, so a blank input arrives here as an empty
            // string.
            if (representation.Length == 0)
                this.ThrowParsingProblem(representation, "MemoryArea must be at least something like \"(0,0)\".");
            if (representation[0] != '(' || representation[representation.Length - 1] != ')')
                this.ThrowParsingProblem(representation, "MemoryArea must start and end with parenthesys ( and ), respectively.");
        }

        private void ThrowParsingProblem(string representation, string info)
        {
            throw new ApplicationException(string.Format("MemoryArea parsing: Impossible to parse \"{0}\" - {1}", representation, info));
        }

        private uint ParseUint(string representation)
        {
            // Reuses the general number parser, so unsigned values accept the same 0x hex and
            // decimal forms.
            return (uint)this.ParseNumbersWithHexRepresentation(typeof(uint), representation);
        }
    }
}
