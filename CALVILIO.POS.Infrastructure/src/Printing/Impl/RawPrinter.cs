/*
 * Sends raw bytes to an installed printer by name. Print reads the per-printer settings and, when
 * a wake-up delay is set, first sends one zero byte and blocks the caller for that delay before
 * sending the real data. SendBytesAsync checks the printer and hands the transfer to a thread-pool
 * worker.
 */
using System;
using System.Drawing.Printing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Infrastructure;
using log4net;

namespace CALVILIO.POS.Infrastructure.Printing.Impl
{
    //https://docs.microsoft.com/en-us/dotnet/api/system.runtime.interopservices.marshal.copy#System_Runtime_InteropServices_Marshal_Copy_System_Byte___System_Int32_System_IntPtr_System_Int32_
    public class RawPrinter : IPrinter
    {
        private readonly IPrinterSettingsProvider settingsProvider;
        private readonly ILog log;

        public RawPrinter(IPrinterSettingsProvider settingsProvider, ILog log)
        {
            this.settingsProvider = settingsProvider;
            this.log = log;
        }

        public void Print(string printerName, byte[] data)
        {
            var printerSettings = this.settingsProvider.Load(printerName);

            if (printerSettings.WakeUpDelay != TimeSpan.Zero)
            {
                SendBytesAsync(printerName, new byte[1], log);
                // The calling thread sleeps here, and the real job is queued only after the delay.
                Thread.Sleep(printerSettings.WakeUpDelay);
            }
            SendBytesAsync(printerName, data, log);
        }

        public static void SendBytesAsync(string printerName, byte[] data, ILog log)
        {
            // A null or empty name is a silent no-op: nothing is printed and nothing is thrown.
            if (printerName == null || printerName == string.Empty)
            {
                return;
            }
            if (!global::System.Drawing.Printing.PrinterSettings.InstalledPrinters.OfType<string>().Contains(printerName))
            {
                // This check runs on the caller's thread, so a missing printer reaches the caller
                // as a PrintException, while later failures do not.
                throw new PrintException(Localize.Text(Res.Msg.MSG_PRINTER_DOES_NOT_EXIST, printerName));
            }
            ThreadPool.QueueUserWorkItem(_ =>
            {
                IntPtr unmanagedBytes = IntPtr.Zero;

                try
                {
                    unmanagedBytes = Marshal.AllocCoTaskMem(data.Length);
                    // The array is read on the worker thread, so changes the caller makes after
                    // this method returns can still reach the printer.
                    Marshal.Copy(data, 0, unmanagedBytes, data.Length);

                    RawPrinterHelper.SendBytesToPrinter(printerName, unmanagedBytes, data.Length);
                }
                catch (Exception e)
                {
                    // Failures in the worker are only logged; the caller has already returned and
                    // is not told.
                    log.Error("No se ha podido imprimir en la impresora '{0}'".F(printerName), e);
                }
                finally
                {
                    //Para quitar el error de VS
                    if (unmanagedBytes != IntPtr.Zero)
                    {
                        Marshal.FreeCoTaskMem(unmanagedBytes);
                    }
                }
            });
        }
    }
}
