using Microsoft.Win32;
using System.Security.AccessControl;

namespace AgFingerprint
{
    public static class RegisterHelper
    {
        public static void RegisterProtocolHandler(string protocol, string exeFilePath)
        {
            using RegistryKey sw = Registry.CurrentUser.OpenSubKey(@"Software\Classes", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.CreateSubKey)!;

            using RegistryKey sw2 = sw.CreateSubKey(protocol);

            sw2.SetValue(string.Empty, string.Format("URL:{0} Protocol", protocol));

            sw2.SetValue("URL Protocol", string.Empty);

            using RegistryKey sw3 = sw2.CreateSubKey(@"shell\open\command");

            sw3.SetValue(string.Empty, exeFilePath + " %1");
        }
    }
}
