/*
 * Finds the folder that holds sample images. When an install registry value is present it uses a
 * network share on this machine. Otherwise it uses a folder relative to the entry assembly's
 * location.
 */
using System;
using System.IO;
using System.Reflection;
using CALVILIO.Common.Extensions;
using Microsoft.Win32;

namespace CALVILIO.POS.Infrastructure.System.Impl
{
    public class ImageBasePathProvider : IImageBasePathProvider
    {
        public string GetSampleImageBasePath()
        {
            string path = null;

            try
            {
                bool isInstalled = Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\CALVILIO Microelectronics\Agora Retail", "InstallLocation", null) != null;
                if (isInstalled)
                    path = @"\\{0}\AgoraRetailShared\Pictures\".FormatWith(Environment.MachineName);
            }
            catch
            {
                /* Nothing to do*/
            }

            // Reached when the registry value is absent or when reading it threw, because the
            // catch above swallows every exception.
            if (path == null)
            {
                var assembly = Assembly.GetEntryAssembly();
                // The entry assembly can be null, for example when the process was not started
                // from a managed executable; the result is then an empty string.
                if (assembly == null)
                    return string.Empty;

                var entryFolder = Path.GetDirectoryName(assembly.Location);

                // The match is case-insensitive and can fall anywhere in the path. Example: a
                // folder ending in bin\Release goes two levels up and then into src\pictures.
                if (entryFolder.ToLower().Contains("debug") || entryFolder.ToLower().Contains("release"))
                    path = Path.Combine(entryFolder, @"..\..\src\pictures\");
                else
                    path = Path.Combine(entryFolder, @"..\src\pictures\");
            }

            // This resolves the ".." segments into an absolute path.
            return Path.GetFullPath(path);
        }
    }
}
