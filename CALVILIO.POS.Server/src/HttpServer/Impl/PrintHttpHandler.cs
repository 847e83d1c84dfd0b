/*
 * Handles API print requests whose JSON body names a printer, a data format and the data, each
 * checked in turn. The decoded bytes go to IPrinter, and the elapsed time is reported to
 * telemetry. Each Validate method writes its own 400 response and returns false, so
 * ProcessApiRequest simply stops at the first failure without writing anything further.
 */
using System;
using System.Drawing.Printing;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Infrastructure;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;
using Newtonsoft.Json.Linq;

namespace CALVILIO.POS.Server.HttpServer.Impl
{
    public class PrintHttpHandler : ApiHttpHandler
    {
        private readonly IPrinter printer;
        private readonly ITelemetry telemetry;

        public PrintHttpHandler(IObjectPersister<ServerSettings> settingsStore, IBus bus, ISystemEnvironment environment, IMachineIdGenerator machineIdGenerator, ILicenseManager licenseManager, IPrinter printer, ITelemetry telemetry)
            : base(settingsStore, bus, environment, machineIdGenerator, licenseManager)
        {
            this.printer = printer;
            this.telemetry = telemetry;
        }

        protected override void ProcessApiRequest()
        {
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            // Order matters: the format must be known before the data is read, because it decides
            // whether Data is plain text or base64. Short-circuiting also ensures only one error
            // response is written.
            if (!this.ValidateJson(out var body) || !this.ValidatePrinter(body, out var printerName) || !this.ValidateFormat(body, out var format) || !this.ValidateData(body, format, out var data))
            {
                return;
            }

            this.printer.Print(printerName, data);
            // The elapsed time covers parsing, validation and printing.
            this.telemetry.IntegrationServicesPrinted(format, stopWatch.ElapsedMilliseconds);
            this.ReturnResponse(string.Empty, "plain/text");
        }

        private bool ValidateJson(out JObject json)
        {
            try
            {
                // Any parse failure, including an empty body, is caught and answered as a bad
                // request carrying the parser's message.
                json = JObject.Parse(GetContent());

                return true;
            }
            catch (Exception ex)
            {
                if (Log.IsDebugEnabled)
                {
                    Log.Debug("El formato del json recibido no es válido", ex);
                }

                this.ReturnBadRequest(Localize.Text(Msg.MSG_INTEGRATION_SERVICE_HTTP_API_PRINT_INVALID_JSON, ex.Message));
                json = null;
                return false;
            }
        }

        private bool ValidateData(JObject json, HttpHandlerPrintFormat format, out byte[] data)
        {
            var token = json.SelectToken("Data");

            if (token == null)
            {
                data = null;
                this.ReturnBadRequest(Localize.Text(Msg.MSG_INTEGRATION_SERVICE_HTTP_API_PRINT_DATA_IS_REQUIRED));
                return false;
            }

            // Plain text is turned into bytes with the request's own content encoding, so the
            // bytes follow the charset the client declared.
            if (format == HttpHandlerPrintFormat.Plain)
            {
                data = this.Request.ContentEncoding.GetBytes(token.Value<string>());
                return true;
            }

            try
            {
                // A Data string that is not valid base64 throws here and is answered as a bad
                // request.
                data = Convert.FromBase64String(token.Value<string>());
                return true;
            }
            catch (Exception ex)
            {
                Log.Warn("No ha sido posible obtener los datos para imprimir", ex);
                data = null;
                this.ReturnBadRequest(Localize.Text(Msg.MSG_INTEGRATION_SERVICE_HTTP_API_PRINT_INVALID_RAW_DATA_FORMAT));
                return false;
            }
        }

        private bool ValidateFormat(JObject json, out HttpHandlerPrintFormat format)
        {
            var token = json.SelectToken("Format");

            // A missing Format defaults to plain text.
            if (token == null)
            {
                format = HttpHandlerPrintFormat.Plain;
                return true;
            }

            var rawFormat = token.Value<string>();

            // Matching ignores case, so Base64 or PLAIN are accepted; any other value is rejected,
            // and the message includes that value.
            if (rawFormat.ToLower().IsIn("plain", "base64"))
            {
                format = rawFormat.ToLower() == "base64" ? HttpHandlerPrintFormat.Base64 : HttpHandlerPrintFormat.Plain;
                return true;
            }

            this.ReturnBadRequest(Localize.Text(Msg.MSG_INTEGRATION_SERVICE_HTTP_API_PRINT_INVALID_DATA_FORMAT, rawFormat));
            format = HttpHandlerPrintFormat.Plain;
            return false;
        }

        private bool ValidatePrinter(JObject json, out string printerName)
        {
            var token = json.SelectToken("PrinterName");

            // Without PrinterName the system default printer is used, still subject to the
            // installed-printer check below.
            printerName = token == null ? new PrinterSettings().PrinterName : token.Value<string>();

            // The name is compared against installed printers ignoring case, so a wrong or
            // uninstalled printer ends the request before anything is printed.
            if (!PrinterSettings.InstalledPrinters.Cast<string>().Contains(printerName, StringComparer.CurrentCultureIgnoreCase))
            {
                this.ReturnBadRequest(Localize.Text(Msg.MSG_INTEGRATION_SERVICE_HTTP_API_PRINT_INVALID_PRINTER_NAME));
                return false;
            }

            return true;
        }
    }
}
