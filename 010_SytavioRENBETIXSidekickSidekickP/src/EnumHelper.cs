using System;
using System.ComponentModel;
using System.Reflection;

namespace Sytavio.RENBETIX.Common
{
    /// <summary>
    /// Maps enum members to the text of their [Description] attribute and back, so screens can
    /// bind to the text while code keeps the enum value.
    /// </summary>
    public static class EnumHelper
    {
        public static string GetDescription(Enum value)
        {
            FieldInfo fi = value.GetType().GetField(value.ToString());
            DescriptionAttribute[] attributes = fi == null ? new DescriptionAttribute[0] :
                (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
            // Members with no Description attribute fall back to their own name.
            return attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }

        public static T GetEnumFromDescription<T>(string description)
        {
            foreach (FieldInfo fi in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (GetDescription((Enum)fi.GetValue(null)) == description)
                    return (T)fi.GetValue(null);
            }
            throw new ArgumentException("No " + typeof(T).Name + " member has the description '" + description + "'.", "description");
        }
    }
}
