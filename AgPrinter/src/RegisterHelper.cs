/*
 * Registers a custom URL scheme for the current user under Software\Classes, so Windows starts the
 * given executable when a link using that scheme is opened.
 */
using Microsoft.Win32;
using System.Security.AccessControl;

namespace AgPrinter
{
    public static class RegisterHelper
    {
        public static void RegisterProtocolHandler(string protocol, string exeFilePath)
        {
            using RegistryKey classes = Registry.CurrentUser
                                                .CreateSubKey("Software\\Classes", RegistryKeyPermissionCheck.ReadWriteSubTree);

            using RegistryKey protocolKey = classes.CreateSubKey(protocol);
            protocolKey.SetValue(string.Empty, $"URL:{protocol} Protocol");
            // The empty "URL Protocol" value is what marks this key as a URL scheme handler.
            protocolKey.SetValue("URL Protocol", string.Empty);

            using (RegistryKey commandKey = protocolKey.CreateSubKey(@"shell\open\command"))
            {
                // Windows replaces %1 with the full URL and passes it quoted as the first
                // argument.
                commandKey.SetValue(string.Empty, $"\"{exeFilePath}\" \"%1\"");
            }
        }
    }
}
