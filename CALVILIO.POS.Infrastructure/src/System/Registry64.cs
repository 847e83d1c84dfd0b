using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;

namespace CALVILIO.POS.Infrastructure.System
{
    /// <summary>
    /// Calls advapi32 directly with KEY_WOW64_64KEY, so the 64-bit view is used even from a 32-bit
    /// process.
    /// </summary>
    public class Registry64
    {
        private const RegSAM SAM_DESIRED = RegSAM.WOW64_64Key | RegSAM.AllAccess;

        [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
        private static extern int RegCloseKey(IntPtr hKey);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern int RegCreateKeyEx(IntPtr hKey,
            [MarshalAs(UnmanagedType.LPTStr)] string lpSubKey,
            int Reserved,
            [MarshalAs(UnmanagedType.LPTStr)] string lpClass,
            RegOption dwOptions,
            RegSAM samDesired,
            IntPtr lpSecurityAttributes,
            out IntPtr phkResult,
            out RegResult lpdwDisposition);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern int RegOpenKeyEx(IntPtr hKey,
            string lpSubKey,
            RegOption dwOptions,
            RegSAM samDesired,
            out IntPtr phkResult);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern int RegSetValueEx(IntPtr hKey,
            [MarshalAs(UnmanagedType.LPStr)] string lpValueName,
            int reserved,
            RegistryValueKind dwType,
            IntPtr lpData,
            int cbData);

        [DllImport("advapi32.dll", SetLastError = true,
            CharSet = CharSet.Unicode, EntryPoint = "RegQueryValueExW")]
        private static extern int RegQueryValueEx(IntPtr hKey,
            string lpValueName,
            int lpReserved,
            out uint lpType,
            StringBuilder lpData,
            ref uint lpcbData);


        [Flags]
        public enum RegSAM
        {
            QueryValue = 0x00000001,
            SetValue = 0x00000002,
            CreateSubKey = 0x00000004,
            EnumerateSubKeys = 0x00000008,
            Notify = 0x00000010,
            CreateLink = 0x00000020,
            WOW64_32Key = 0x00000200,
            WOW64_64Key = 0x00000100,

            /// <summary>
            /// Both view flags together. They select the 32-bit or 64-bit registry view, not access
            /// rights.
            /// </summary>
            WOW64_Res = WOW64_32Key | WOW64_64Key,

            Read = 0x00020019,
            Write = 0x00020006,
            /// <summary>
            /// Same value as Read, as in the Windows headers.
            /// </summary>
            Execute = 0x00020019,

            /// <summary>
            /// Evaluates to 0xF003F: 0xF0000 plus every specific key right from 0x01 to 0x20.
            /// </summary>
            AllAccess = 0x000F0000 | Read | Write | Execute | CreateLink | CreateSubKey | EnumerateSubKeys | Notify | SetValue | QueryValue
        }


        [Flags]
        private enum RegOption
        {
            NonVolatile = 0x0000000,
            Volatile = 0x0000001,
            CreateLink = 0x0000002,
            BackupRestore = 0x0000004,
            OpenLink = 0x0000008
        }

        private enum RegResult
        {
            CreatedNewKey = 0x00000001,
            OpenedExistingKey = 0x00000002
        }

        private const int ERROR_FILE_NOT_FOUND = 0x2;

        /// <summary>
        /// These registry APIs return the Win32 error code directly instead of through
        /// GetLastError. Any nonzero code throws, shown as hex, for example 0x00000005.
        /// </summary>
        private static void CheckResult(int result, string message)
        {
            if (result != 0)
            {
                throw new InvalidOperationException(string.Format("{0}. Código de Error: 0x{1:X8}", message, result));
            }
        }

        /// <summary>
        /// Creates the key if missing and opens it otherwise. The disposition is not checked, so
        /// callers cannot tell which happened.
        /// </summary>
        public static RegistryKey OpenOrCreate(RegistryHive hive, string path)
        {
            IntPtr handle;
            RegResult regresult;
            // RegistryHive values are the predefined HKEY handle constants, so the cast yields a
            // valid root handle.
            var result = RegCreateKeyEx((IntPtr) hive, path, 0, null, RegOption.NonVolatile, RegSAM.WOW64_64Key | RegSAM.AllAccess, IntPtr.Zero, out handle, out regresult);
            CheckResult(result, string.Format("No se puede abrir la clave {0}", path));
            return new RegistryKey(handle);
        }

        public static RegistryKey Open(RegistryHive hive, string path, RegSAM sam = RegSAM.AllAccess)
        {
            IntPtr handle;
            // WOW64_64Key is always added, whatever access the caller passes.
            var result = RegOpenKeyEx((IntPtr) hive, path, RegOption.NonVolatile, sam | RegSAM.WOW64_64Key, out handle);
            CheckResult(result, string.Format("No se puede abrir la clave {0}", path));
            return new RegistryKey(handle);
        }

        public class RegistryKey : IDisposable
        {
            private readonly IntPtr hKey;

            /// <summary>
            /// A zero handle is rejected here, so every instance wraps a handle the API returned.
            /// </summary>
            public RegistryKey(IntPtr hKey)
            {
                if (hKey == IntPtr.Zero)
                {
                    throw new ArgumentException("No se puede crear una clave de registro si un handle válido");
                }

                this.hKey = hKey;
            }

            public void Dispose()
            {
                if (hKey != IntPtr.Zero)
                {
                    RegCloseKey(hKey);
                }
            }

            public string GetStringValue(string name)
            {
                // lpcbData counts bytes, so 1024 fits 512 UTF-16 characters including the
                // terminator. A longer value returns a nonzero code and throws.
                uint size = 1024;
                var buf = new StringBuilder((int) size);
                uint type;
                var result = RegQueryValueEx(hKey, name, 0, out type, buf, ref size);
                // A missing value gives null instead of an exception.
                if (result == ERROR_FILE_NOT_FOUND)
                {
                    return null;
                }

                CheckResult(result, string.Format("No se ha podido leer el valor {0}", name));
                return buf.ToString();
            }

            public void SetStringValue(string name, string value)
            {
                // The string is written as ANSI, one byte per character plus the terminating null.
                // For example, "abc" is 4 bytes.
                var size = value.Length + 1;
                var ptr = Marshal.StringToHGlobalAnsi(value);
                try
                {
                    var result = RegSetValueEx(hKey, name, 0, RegistryValueKind.String, ptr, size);
                    CheckResult(result, string.Format("No se ha podido establecer el valor {0}", name));
                }
                finally
                {
                    Marshal.FreeHGlobal(ptr);
                }
            }

            public void SetValue(string name, int value)
            {
                // Pinned so the address handed to native code cannot move during the call. The
                // size is 4 bytes, a DWORD.
                var gch = GCHandle.Alloc(value, GCHandleType.Pinned);
                try
                {
                    var result = RegSetValueEx(
                        hKey,
                        name,
                        0,
                        RegistryValueKind.DWord,
                        gch.AddrOfPinnedObject(),
                        Marshal.SizeOf(typeof (int)));
                    CheckResult(result, string.Format("No se ha podido establecer el valor {0}", name));
                }
                finally
                {
                    gch.Free();
                }
            }
        }
    }
}
