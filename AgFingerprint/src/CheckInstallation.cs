/*
 * Decides whether the fingerprint reader runtime is present. It reads the runtime's install folder
 * from the local-machine registry, checks that DPUruNet.dll exists beneath it, and loads that
 * assembly into the default load context so it is already loaded when DPUruNet types are first
 * used. Any exception, such as denied registry access or a failed load, is logged and treated as
 * not installed.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Runtime.Loader;

namespace AgFingerprint
{
    public static class CheckInstallation
    {
        public static bool IsInstalled()
        {
            try
            {
                var registryKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DigitalPersona");

                if (registryKey is null)
                {
                    return false;
                }

                if (registryKey.GetValue("DigitalPersonaPath") is not string digitalPersonaPath || string.IsNullOrEmpty(digitalPersonaPath))
                {
                    return false;
                }

                var dpUruNetPath = Path.Combine(digitalPersonaPath, @"U.are.U RTE\Windows\Lib\DotNET\DPUruNet.dll");

                if (!File.Exists(dpUruNetPath))
                {
                    return false;
                }

                AssemblyLoadContext.Default.LoadFromAssemblyPath(dpUruNetPath);

                return true;
            }
            catch (Exception ex)
            {
                Program.log.Error("No se puede acceder al lector de huellas digitales.", ex);

                return false;
            }
        }
    }
}
