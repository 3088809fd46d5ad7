/*
 * Produces a one-line usage string for an argument method, always starting with
 * Conventions.arg_prefix and the method name. What follows the name comes from one of three
 * sources. The first is a format string given directly. The second is the string returned by a
 * static parameterless HelpRepresentation method on a given type, read once when the attribute is
 * constructed. With neither, the method's return type is used: the list of values for an enum,
 * otherwise the bracketed type name.
 */
using System;
using System.Reflection;
using System.Text;

namespace Sytavio.MIT.Components.Arguments
{
    public sealed class ArgumentVisualizationAttribute : Attribute 
    {
        public delegate string HelpRepresentation();
        readonly string format_string;
        
        public ArgumentVisualizationAttribute()
        {
            this.format_string = null;
        }

        public ArgumentVisualizationAttribute(string format_string)
        {
            this.format_string = format_string;
        }

        public ArgumentVisualizationAttribute(Type type_containing_representation)
        {
            var m = type_containing_representation.GetMethod("HelpRepresentation");
            // Invoking with a null target needs a static method. A non-string result becomes null
            // through `as`, and Output then falls back to the return type.
            format_string = m.Invoke(null, null) as string;
        }

        public string Output(MethodInfo info)
        {
            if (null != format_string)
                return string.Format(Conventions.arg_prefix + "{0}{1}", info.Name, format_string);
            if (info.ReturnType.IsEnum)
                return string.Format(Conventions.arg_prefix + "{0}={1}",info.Name, "{" + JoinIntoString(Enum.GetValues(info.ReturnType), ",") + "}");
            return string.Format(Conventions.arg_prefix + "{0}=[{1}]", info.Name, info.ReturnType.Name);
        }

        private string JoinIntoString(Array objects, string separator)
        {
            if(objects.Length>0)
            {
                var builder = new StringBuilder();
                foreach (var o in objects)
                    builder.Append(o + separator);
                // Strips the separator appended after the last element, so values A and B give
                // "A,B".
                return builder.ToString().Remove(builder.Length - separator.Length, separator.Length);
            }
            return string.Empty;
        }
    }
}
