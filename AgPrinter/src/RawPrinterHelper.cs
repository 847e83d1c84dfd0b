/*
 * Sends a byte buffer to a named Windows printer through the winspool spooler API as one RAW job,
 * so the bytes reach the printer without driver rendering. SendBytesToPrinter runs the fixed
 * sequence open printer, start document, start page, write, end page, end document and close. Any
 * failed step becomes an exception carrying the Win32 error code. The declarations use the ANSI
 * entry points, so printer and document names are marshalled as single-byte strings.
 */
using System;
using System.Runtime.InteropServices;

namespace AgPrinter
{
    public class RawPrinterHelper
    {
        #region Declaracion de estructuras y funciones importada desde la libreria winspool.drv


        // Structure and API declarions:
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class DOCINFOA
        {
            /// <summary>
            /// Field order matches the Win32 DOC_INFO_1 layout that StartDocPrinter reads at level
            /// 1; a null pOutputFile sends output to the printer's port rather than to a file.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDocName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pOutputFile;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDataType;
        }
        #endregion
        #region Declaracion de funciones

        /// <summary>
        /// pd 0 passes no printer defaults; the handle comes back through hPrinter.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "OpenPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]

        private static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)] string szPrinter, out IntPtr hPrinter, int pd);

        [DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]

        private static extern bool ClosePrinter(IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "StartDocPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]

        private static extern bool StartDocPrinter(IntPtr hPrinter, int level, [In, MarshalAs(UnmanagedType.LPStruct)] DOCINFOA di);

        [DllImport("winspool.Drv", EntryPoint = "EndDocPrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]

        private static extern bool EndDocPrinter(IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "StartPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]

        private static extern bool StartPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "EndPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]

        private static extern bool EndPagePrinter(IntPtr hPrinter);

        /// <summary>
        /// dwWritten reports how many bytes the spooler accepted.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "WritePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]

        private static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, int dwCount, out int dwWritten);

        /// <summary>
        /// Always throws, so the step after a failed call is never reached; errorCode comes from
        /// Marshal.GetLastWin32Error, which SetLastError = true on the imports makes meaningful.
        /// </summary>
        private static void HandleError(string printerName, int errorCode, string description)
        {
            throw new Exception($"Error al imprimir en '{printerName}': {description}.\r\nCompruebe que la impresora está correctamente conectada y configurada.\r\nCódigo de Error: '{errorCode}'");
        }

        #endregion

        // SendBytesToPrinter()
        // When the function is given a printer name and an unmanaged array
        // of bytes, the function sends those bytes to the print queue.
        // Throws an exception on failure.
        public static void SendBytesToPrinter(string szPrinterName, IntPtr pBytes, int dwCount)
        {
            // A null or empty name is treated as no printer configured: the method returns without
            // printing and without error.
            if (string.IsNullOrEmpty(szPrinterName)) return;

            IntPtr hPrinter = IntPtr.Zero;      // The printer handle.

            DOCINFOA di = new DOCINFOA();
            di.pDocName = "Document";
            // RAW tells the spooler to pass the bytes through unchanged.
            di.pDataType = "RAW";

            try
            {
                // Each check reads the last Win32 error right after the failing call, before
                // another API call can overwrite it.
                if (!OpenPrinter(szPrinterName, out hPrinter, 0))
                {
                    HandleError(szPrinterName, Marshal.GetLastWin32Error(), "No se pudo conectar con la impresora");
                }

                // Level 1 means di is read with the DOC_INFO_1 layout declared above.
                if (!StartDocPrinter(hPrinter, 1, di))
                {
                    HandleError(szPrinterName, Marshal.GetLastWin32Error(), "No se pudo enviar el documento");
                }

                if (!StartPagePrinter(hPrinter))
                {
                    HandleError(szPrinterName, Marshal.GetLastWin32Error(), "No se pudo iniciar la página");
                }

                // dwCount bytes are read from pBytes; the caller owns that buffer and must keep it
                // allocated until this method returns.
                if (!WritePrinter(hPrinter, pBytes, dwCount, out int _))
                {
                    HandleError(szPrinterName, Marshal.GetLastWin32Error(), "No se pudo escribir la página");
                }

                if (!EndPagePrinter(hPrinter))
                {
                    HandleError(szPrinterName, Marshal.GetLastWin32Error(), "No se pudo finalizar la página");
                }

                if (!EndDocPrinter(hPrinter))
                {
                    HandleError(szPrinterName, Marshal.GetLastWin32Error(), "No se pudo finalizar el documento");
                }
            }
            finally
            {
                // The handle is closed whenever one was obtained, including after a later step
                // threw, so the spooler connection is not left open.
                if (hPrinter != IntPtr.Zero)
                {
                    if (!ClosePrinter(hPrinter))
                    {
                        HandleError(szPrinterName, Marshal.GetLastWin32Error(), "No se pudo finalizar la comunicación con la impresora");
                    }
                }
            }
        }
    }
}
