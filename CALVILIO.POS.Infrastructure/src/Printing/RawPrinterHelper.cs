using System;
using System.Runtime.InteropServices;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Infrastructure.Printing
{
    /// <summary>
    /// Sends raw bytes to a printer queue through the Windows spooler, with no driver rendering.
    /// </summary>
    public class RawPrinterHelper
    {
        // Structure and API declarions:
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
            class DOCINFOA
        {
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDocName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pOutputFile;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDataType;
        }
        #region Dll Imports
        // SetLastError en true para que se pueda coger el codigo de error correctamente y mostrarlo.
        #region OpenPrinterError
        //ERROR_ACCESS_DENIED: No se tienen los permisos necesarios para usar esta impresora.
        //ERROR_INVALID_PARAMETER: Los parámetros pasados son erroneos.
        //ERROR_INVALID_HANDLE: La impresora es incorrecta.
        //ERROR_INSUFFICIENT_BUFFER: El buffer de memoria no tiene tamaño suficiente para abrir la impresora.
        //Los demás codigos de errores son ERROR_NOT_SUPPORTED, RPC_S_SERVER_UNAVAILABLE o RPC_S_CALL_FAILED.
        #endregion OpenPrinterError

        [DllImport("winspool.Drv", EntryPoint = "OpenPrinterA", SetLastError=true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)] string szPrinter, out IntPtr hPrinter, int pd);
        [DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError=true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool ClosePrinter(IntPtr hPrinter);

        #region StartDocPrinterError
        // ERROR_INVALID_PARAMETER: Los parámetros pasados son erroneos o incorrectos.
        // ERROR_INVALID_HANDLE: El handle pasado es incorrecto
        // Los demás codigos de errores son ERROR_NOT_SUPPORTED, RPC_S_SERVER_UNAVAILABLE o RPC_S_CALL_FAILED.
        #endregion StartDocPrinterError
        [DllImport("winspool.Drv", EntryPoint = "StartDocPrinterA", SetLastError=true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool StartDocPrinter(IntPtr hPrinter, Int32 level, [In, MarshalAs(UnmanagedType.LPStruct)] DOCINFOA di);

        [DllImport("winspool.Drv", EntryPoint = "EndDocPrinter", SetLastError=true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool EndDocPrinter(IntPtr hPrinter);

        #region StartPagePrinterError
        // OutOfMemoryException: No hay memoria suficiente
        // ERROR_INVALID_FUNCTION: La impresora está en un estado incorrecto, borrando la tarea de impresión se consigue desbloquear.
        // ERROR_NOT_SUPPORTED, ERROR_INVALID_HANDLE, ERROR_SPL_NO_STARTDOC, ERROR_NOT_ENOUGH_MEMORY
        #endregion StartPagePrinterError
        [DllImport("winspool.Drv", EntryPoint = "StartPagePrinter", SetLastError=true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool StartPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "EndPagePrinter", SetLastError=true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool EndPagePrinter(IntPtr hPrinter);

        #region WritePrinterError
        // ERROR_OUT_OF_PAPER: No hay papel en la impresora.
        // ERROR_NOT_ENOUGH_MEMORY, ERROR_INVALID_FUNCTION, ERROR_INVALID_FUNCTION, ERROR_CANCELLED, ó un codigo de error de negocio/red
        #endregion WritePrinterError
        [DllImport("winspool.Drv", EntryPoint = "WritePrinter", SetLastError=true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, Int32 dwCount, out Int32 dwWritten);
        #endregion Dll Imports
        #region OpenPrinterError
        /// <summary>
        /// Always throws; callers rely on this to stop the sequence after a failed spooler call.
        /// </summary>
        static void HandleError(string printerName, int errorCode, string description)
        {
            throw new PrintException(String.Format("Error al imprimir en '{0}': {1}.\r\nCompruebe que la impresora está correctamente conectada y configurada.\r\nCódigo de Error: '{2}'", printerName, description, errorCode));
        }
        #endregion OpenPrinterError

        // SendBytesToPrinter()
        // When the function is given a printer name and an unmanaged array
        // of bytes, the function sends those bytes to the print queue.
        // Throws a PrintException on failure.
        public static void SendBytesToPrinter(string szPrinterName, IntPtr pBytes, Int32 dwCount)
        {
            // An empty or null printer name silently prints nothing.
            if (string.IsNullOrEmpty(szPrinterName)) return;

            IntPtr    hPrinter = IntPtr.Zero;
            // The file name stays null so output goes to the printer; the RAW data type passes
            // bytes through unchanged.
            DOCINFOA   di = new DOCINFOA();

            di.pDocName  = "Document";
            di.pDataType = "RAW";

            // Each step depends on the previous one, so the first failure throws and the later
            // calls are skipped.
            try
            {
                // Open the printer.
                if( OpenPrinter(szPrinterName, out hPrinter, 0) == false)
                {
                    // GetLastWin32Error must be read right after the failed call, before any other
                    // call that could reset it.
                    HandleError(szPrinterName, Marshal.GetLastWin32Error(), Localize.Text(Res.Msg.MSG_PRINTER_CANNOT_BE_CONNECTED));
                }

                // Start a document.
                if( StartDocPrinter(hPrinter, 1, di) == false)
                {
                    HandleError(szPrinterName, Marshal.GetLastWin32Error(), Localize.Text(Res.Msg.MSG_DOCUMENT_CANNOT_BE_SENT));
                }
                // Start a page.
                if( StartPagePrinter(hPrinter) == false)
                {
                    HandleError(szPrinterName, Marshal.GetLastWin32Error(), Localize.Text(Res.Msg.MSG_PAGE_CANNOT_BE_INITIALIZATED));
                }
                
                // Write your bytes.
                Int32 dwWritten;
                // dwCount is the number of bytes at pBytes; the caller keeps ownership of that
                // memory until this returns.
                if( WritePrinter(hPrinter, pBytes, dwCount, out dwWritten) == false)
                {
                    HandleError(szPrinterName, Marshal.GetLastWin32Error(), Localize.Text(Res.Msg.MSG_PAGE_CANNOT_BE_WRITTEN));
                }
                // End the page.
                if( EndPagePrinter(hPrinter) == false)
                {
                    HandleError(szPrinterName, Marshal.GetLastWin32Error(), Localize.Text(Res.Msg.MSG_PAGE_CANNOT_BE_FINISHED));
                }
                // End the document.
                if( EndDocPrinter(hPrinter) == false)
                {
                    HandleError(szPrinterName, Marshal.GetLastWin32Error(), Localize.Text(Res.Msg.MSG_DOCUMENT_CANNOT_BE_FINISHED));
                }
            }
            finally
            {
                // Close the printer.
                if (hPrinter != IntPtr.Zero && ClosePrinter(hPrinter) == false)
                {
                    HandleError(szPrinterName, Marshal.GetLastWin32Error(), Localize.Text(Res.Msg.MSG_PRINTER_COMMUNICATION_CANNOT_BE_COMPLETED));
                }
            }
        }
    }
}
