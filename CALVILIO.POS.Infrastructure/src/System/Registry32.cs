using System;
using Microsoft.Win32;

namespace CALVILIO.POS.Infrastructure.System
{
    /// <summary>
    /// Always uses the 32-bit registry view, whatever the bitness of the running process.
    /// </summary>
    public static class Registry32
    {
        /// <summary>
        /// Returns null when the subkey does not exist.
        /// </summary>
        public static RegistryKey Open(RegistryHive hive, string subKey, bool writable = false)
        {
            var key = RegistryKey.OpenBaseKey(hive, RegistryView.Registry32);
            return key.OpenSubKey(subKey, writable);
        }

        public static RegistryKey Create(RegistryHive hive, string subKey)
        {
            var key = RegistryKey.OpenBaseKey(hive, RegistryView.Registry32);
            return key.CreateSubKey(subKey);
        }

        /// <summary>
        /// A missing key gives defaultValue. A missing value also falls back to defaultValue, which
        /// goes through ChangeType.
        /// </summary>
        public static T GetValue<T>(RegistryHive hive, string subKey, string name, T defaultValue = default(T))
        {
            using (var key = Open(hive, subKey))
            {
                if (key == null) return defaultValue;
                return (T)Convert.ChangeType(key.GetValue(name, defaultValue), typeof(T));
            }
        }

        public static void SetValue(RegistryHive hive, string subKey, string name, object value)
        {
            using (var key = Create(hive, subKey))
            {
                key.SetValue(name, value);
            }
        }
    }
}
