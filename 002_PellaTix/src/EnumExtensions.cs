/*
 * Returns the text of an enum value's DescriptionAttribute, or the value's name when it has none.
 */
using System;
using System.Reflection;
using System.ComponentModel;

namespace PellaTix
{
    internal static class EnumExtensions
    {
        public static string GetDescription(this Enum enumerationValue)
        {
            Type type = enumerationValue.GetType();

            if (!type.IsEnum)
            {
                throw new ArgumentException("enumerationValue must be of Enum type", "enumerationValue");
            }

            // The lookup uses the ToString name. A combined flags value such as "A, B", or an
            // undefined number such as "5", matches no member and falls through to that same text.
            MemberInfo[] memberInfo = type.GetMember(enumerationValue.ToString());

            if (memberInfo.Length > 0)
            {
                // Only the first attribute found is used. Inherited attributes are not searched.
                object[] attributes = memberInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);

                if (attributes.Length > 0)
                {
                    return ((DescriptionAttribute)attributes[0]).Description;
                }
            }

            return enumerationValue.ToString();
        }
    }

}
