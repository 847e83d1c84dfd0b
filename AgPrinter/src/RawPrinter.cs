/*
 * Copies a managed byte array into a CoTaskMem buffer, because RawPrinterHelper.SendBytesToPrinter
 * takes an unmanaged pointer and a length, and frees that buffer whether or not sending throws.
 */
using System;
using System.Runtime.InteropServices;

namespace AgPrinter
{
    public class RawPrinter
    {
        public void Print(string printerName, byte[] data)
        {
            IntPtr pUnmanagedBytes = IntPtr.Zero;

            try
            {
                // Allocate unmanaged memory to hold the byte array.
                pUnmanagedBytes = Marshal.AllocCoTaskMem(data.Length);

                // Copy the managed byte array into the unmanaged memory.
                Marshal.Copy(data, 0, pUnmanagedBytes, data.Length);

                // Send the unmanaged bytes to the printer.
                RawPrinterHelper.SendBytesToPrinter(printerName, pUnmanagedBytes, data.Length);
            }
            finally
            {
                // Zero means the allocation never happened, so there is nothing to free.
                if (pUnmanagedBytes != IntPtr.Zero)
                {
                    // Free the allocated unmanaged memory.
                    Marshal.FreeCoTaskMem(pUnmanagedBytes);
                }
            }
        }
    }
}
