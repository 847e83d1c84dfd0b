/*
 * Registers a custom URL scheme for the current user under Software\Classes, so opening a link
 * with that scheme runs the given executable with the link passed in.
 */
using Microsoft.Win32;
using System.Security.AccessControl;

namespace AgFingerprint
{
    public static class RegisterHelper
    {
        public static void RegisterProtocolHandler(string protocol, string exeFilePath)
        {
            using RegistryKey classesKey = Registry.CurrentUser.OpenSubKey(@"Software\Classes", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.CreateSubKey)!;

            using RegistryKey protocolKey = classesKey.CreateSubKey(protocol);

            protocolKey.SetValue(string.Empty, string.Format("URL:{0} Protocol", protocol));

            // An empty "URL Protocol" value marks the key as a URL scheme.
            protocolKey.SetValue("URL Protocol", string.Empty);

            using RegistryKey commandKey = protocolKey.CreateSubKey(@"shell\open\command");

            // The %1 placeholder receives the full URL when the scheme is opened.
            commandKey.SetValue(string.Empty, exeFilePath + " %1");
        }
    }
}
