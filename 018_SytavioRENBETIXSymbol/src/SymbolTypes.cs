/*
 * Translates C type names reported by the symbol reader into .NET types, byte sizes and bare
 * struct or union names. MapDotNetType and GetTypeSize share one table of lower-cased names, each
 * with an optional "static" prefix, so a name gets its .NET type from the first method and its
 * size from the second. GetTypeName strips the struct or union keyword so that the rest can serve
 * as a dictionary key. The integer table follows a 16-bit model: int is two bytes and long is
 * four.
 */
using System;
namespace Sytavio.RENBETIX.Symbol
{
    public static class SymbolTypes
    {
        /// <summary>
        /// Matching is case-insensitive through ToLower, and a null typeName throws before any case
        /// is tried. A pointer maps to its element type, so "unsigned int *" and "unsigned int"
        /// both give UInt16. Example: "Static Long" lowers to "static long" and gives Int32.
        /// </summary>
        public static Type MapDotNetType(string typeName)
        {
            Type type = typeof(void);
            switch (typeName.ToLower())
            {
                case "void":
                case "static void":
                    type = typeof(void);
                    break;
                case "char":
                case "static char":
                case "signed char":
                    type = typeof(sbyte);
                    break;
                case "unsigned char":
                case "static unsigned char":
                    type = typeof(byte);
                    break;
                case "int":
                case "static int":
                    type = typeof(Int16);
                    break;
                case "unsigned int":
                case "static unsigned int":
                    type = typeof(UInt16);
                    break;
                case "long":
                case "static long":
                    type = typeof(Int32);
                    break;
                case "unsigned long":
                case "static unsigned long":
                    type = typeof(UInt32);
                    break;
                case "char *":
                case "static char *":
                    type = typeof(sbyte);
                    break;
                case "unsigned char *":
                case "static unsigned char *":
                    type = typeof(byte);
                    break;
                case "int *":
                case "static int *":
                    type = typeof(Int16);
                    break;
                case "unsigned int *":
                case "static unsigned int *":
                    type = typeof(UInt16);
                    break;
                case "long *":
                case "static long *":
                    type = typeof(Int32);
                    break;
                case "unsigned long *":
                case "static unsigned long *":
                    type = typeof(UInt32);
                    break;
                // Names outside the table are handled in order. Any struct becomes System.Object.
                // A name containing "delegate" is looked up with the CDWizard namespace prefixed.
                // An empty name gives byte. Anything else goes to Type.GetType, which returns null
                // when no such type is loaded.
                default:
                    if (typeName.ToLower().StartsWith("struct") ||
                        typeName.ToLower().StartsWith("static struct"))
                    {
                        type = Type.GetType("System.Object");
                    }
                    else if (typeName.ToLower().Contains("delegate"))
                    {
                        type = Type.GetType("Sytavio.CTI.CDWizard." + typeName);
                    }
                    else
                    {
                        type = (!string.IsNullOrEmpty(typeName) ? Type.GetType(typeName) : typeof(byte));
                    }
                    break;
            }
            return type;
        }
        /// <summary>
        /// Returns the byte size of a scalar type from the same table as MapDotNetType: 1 for char,
        /// 2 for int and 4 for long. Pointers, structs, void and every unknown name give 0, so the
        /// size of a struct has to come from its parsed Structure instead.
        /// </summary>
        public static Int32 GetTypeSize(string typeName)
        {
            Int32 size = 0;
            switch (typeName.ToLower())
            {
                case "void":
                case "static void":
                    size = 0;
                    break;
                case "char":
                case "static char":
                case "signed char":
                    size = 1;
                    break;
                case "unsigned char":
                case "static unsigned char":
                    size = 1;
                    break;
                case "int":
                case "static int":
                    size = 2;
                    break;
                case "unsigned int":
                case "static unsigned int":
                    size = 2;
                    break;
                case "long":
                case "static long":
                    size = 4;
                    break;
                case "unsigned long":
                case "static unsigned long":
                    size = 4;
                    break;
                case "char *":
                case "static char *":
                    size = 0;
                    break;
                case "unsigned char *":
                case "static unsigned char *":
                    size = 0;
                    break;
                case "int *":
                case "static int *":
                    size = 0;
                    break;
                case "unsigned int *":
                case "static unsigned int *":
                    size = 0;
                    break;
                case "long *":
                case "static long *":
                    size = 0;
                    break;
                case "unsigned long *":
                case "static unsigned long *":
                    size = 0;
                    break;
                default:
                    if (typeName.ToLower().StartsWith("struct") ||
                        typeName.ToLower().StartsWith("static struct"))
                    {
                        size = 0;
                    }
                    else
                    {
                        size = 0;
                    }
                    break;
            }
            return size;
        }
        /// <summary>
        /// Unlike the two methods above, this one is case-sensitive. A bare keyword such as
        /// "struct" or "static union" yields an empty string. Otherwise the keyword and the one
        /// character after it are removed, so "struct Motor" becomes "Motor" and "static union Reg"
        /// becomes "Reg". Any other name is returned unchanged.
        /// </summary>
        public static string GetTypeName(string typeName)
        {
            if (typeName == "struct" ||
                typeName == "static struct" ||
                typeName == "union" ||
                typeName == "static union")
            {
                typeName = string.Empty;
            }
            else if (typeName.StartsWith("struct"))
            {
                typeName = typeName.Remove(0, "struct".Length + 1);
            }
            else if (typeName.StartsWith("static struct"))
            {
                typeName = typeName.Remove(0, "static struct".Length + 1);
            }
            else if (typeName.StartsWith("union"))
            {
                typeName = typeName.Remove(0, "union".Length + 1);
            }
            else if (typeName.StartsWith("static union"))
            {
                typeName = typeName.Remove(0, "static union".Length + 1);
            }
            return typeName;
        }
    }
}
