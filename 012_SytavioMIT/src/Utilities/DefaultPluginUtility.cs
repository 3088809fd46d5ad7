/*
 * Uses reflection to assign one descriptor to every public property of the settings' runtime type
 * whose declared type is exactly IPluginDescriptor. Properties declared with a concrete descriptor
 * class are left untouched.
 */
using System.Reflection;

using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Interfaces.Advanced;


namespace Sytavio.MIT.Utilities
{
    internal static class DefaultPluginUtility
    {
        public static void SetDefaultPlugin(IPluginDescriptor defaultDescr, ISettings settings)
        {
            PropertyInfo[] properties = settings.GetType().GetProperties();
            foreach (PropertyInfo property in properties)
            {
                if (property.PropertyType == typeof(IPluginDescriptor))
                {
                    property.SetValue(settings, defaultDescr, null);
                }
            }
        }
    }
}
