/*
 * Two static helpers. One reads the Description attribute of an enum value through reflection and
 * falls back to the value's name; Variable uses it to spell every type, specifier and register.
 * The other reads a stream into a byte array sized from its Length.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;

namespace Sytavio.Libraries.Symbol.Common
{
    public class Tools
    {
        /// <summary>
        /// Returns the Description attribute text of an enum value, or its name if it has none
        /// </summary>
        public static string GetEnumDescription(Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            DescriptionAttribute[] attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes.Length > 0) return attributes[0].Description;
            return value.ToString();
        }

        public static byte[] GetStreamBytes(Stream stream)
        {
            byte[] buffer = new byte[stream.Length];
            int remaining = (int)stream.Length;
            int offset = 0;
            while (remaining > 0)
            {
                // Read can return fewer bytes than requested, so the loop keeps going; a zero
                // return ends it and leaves any unfilled tail of the buffer as zeros.
                int read = stream.Read(buffer, offset, remaining);
                if (read == 0) break;
                offset += read;
                remaining -= read;
            }
            return buffer;
        }
    }
}
