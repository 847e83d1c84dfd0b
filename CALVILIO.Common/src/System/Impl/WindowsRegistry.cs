using Microsoft.Win32;

namespace CALVILIO.Common.System.Impl
{
    /// <summary>
    /// IWindowsRegistry over Microsoft.Win32.Registry: full key names such as
    /// "HKEY_LOCAL_MACHINE\SOFTWARE\...".
    /// </summary>
    public class WindowsRegistry : IWindowsRegistry
    {
        public object GetValue(string keyName, string valueName, object defaultValue)
        {
            // A key that does not exist gives null, as Registry.GetValue does.
            return Registry.GetValue(keyName, valueName, defaultValue);
        }

        public void SetValue(string keyName, string valueName, object value, RegistryValueKind valueKind)
        {
            Registry.SetValue(keyName, valueName, value, valueKind);
        }
    }
}
