using Microsoft.Win32;

namespace ServiceProcess
{
    /// <summary>
    /// Reads a value under HKEY_LOCAL_MACHINE\SubKey. Read returns null when the key or the value
    /// is missing.
    /// </summary>
    public class RegistryModifier
    {
        public string SubKey { get; set; }

        public object Read(string keyName)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SubKey))
            {
                return key == null ? null : key.GetValue(keyName);
            }
        }
    }
}
