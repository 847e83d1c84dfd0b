/*
 * Reads once, at construction, which of three components the registry marks as installed, and
 * stores them as a flags value. The Is*Installed properties test single bits of that value.
 */
using CALVILIO.Common.System;

namespace CALVILIO.POS.Infrastructure.System.Impl
{
    public class InstallInfo : IInstallInfo
    {
        private readonly InstalledComponents installedComponents;

        /// <summary>
        /// Later registry changes are not seen, because the value is read only here.
        /// </summary>
        public InstallInfo(IWindowsRegistry registry)
        {
            installedComponents = GetInstalledComponents(registry);
        }

        public InstalledComponents InstalledComponents
        {
            get { return installedComponents; }
        }

        public bool IsPosInstalled
        {
            // The mask keeps the Pos bit even when other flags are set too.
            get { return (installedComponents & InstalledComponents.Pos) == InstalledComponents.Pos;  }
        }

        public bool IsAdminInstalled
        {
            get { return (installedComponents & InstalledComponents.Admin) == InstalledComponents.Admin; }
        }

        public bool IsServerInstalled
        {
            get { return (installedComponents & InstalledComponents.Server) == InstalledComponents.Server; }
        }

        private static InstalledComponents GetInstalledComponents(IWindowsRegistry registry)
        {
            try
            {
                var components = InstalledComponents.None;
                // Each value defaults to 0 and is converted to int through GetRegistryValue.
                var server = GetRegistryValue(registry, @"HKEY_LOCAL_MACHINE\SOFTWARE\CALVILIO Microelectronics\Agora Retail\Components", "Server", 0);
                var pos = GetRegistryValue(registry, @"HKEY_LOCAL_MACHINE\SOFTWARE\CALVILIO Microelectronics\Agora Retail\Components", "Pos", 0);
                var admin = GetRegistryValue(registry, @"HKEY_LOCAL_MACHINE\SOFTWARE\CALVILIO Microelectronics\Agora Retail\Components", "Admin", 0);

                // Any non-zero value sets the flag. Example: Pos=1, Admin=0, Server=1 gives
                // Pos|Server, so IsAdminInstalled is false.
                if (pos != 0) components |= InstalledComponents.Pos;
                if (admin != 0) components |= InstalledComponents.Admin;
                if (server != 0) components |= InstalledComponents.Server;

                return components;
            }
            catch
            {
                // Any failure gives None for all components, including ones already read. Example:
                // a value that cannot convert to int.
                return InstalledComponents.None;
            }
        }

        private static T GetRegistryValue<T>(IWindowsRegistry registry, string keyName, string valueName, T defaultValue)
        {
            // T is inferred from the default value, so passing 0 converts values such as the
            // string "1" to the int 1.
            return (T)global::System.Convert.ChangeType(registry.GetValue(keyName, valueName, defaultValue), typeof(T));
        }
    }
}
