/*
 * Exports currently opened tickets over the HTTP API, narrowed by at most one filter. The filter
 * can be a sale location, given as a sale-center id plus a sale-location name, a ticket barcode
 * decoded to a ticket id, or a ticket global id. Each parser checks its own parameter, and a
 * failure ends the request. EnsureAtMostOneFilterIsActive then rejects combined filters before an
 * ExportOpenedTicketsRequest is sent on the bus. The reply's bytes are returned in the requested
 * serialization format, and the export is recorded in telemetry with its size and elapsed time.
 */
using System;
using System.Diagnostics;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Bus.IntegrationServices.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;

namespace CALVILIO.POS.Server.HttpServer.Impl
{
    public class ExportOpenedTicketsHttpHandler : ApiHttpHandler
    {
        private const string SALE_CENTER_ID_PARAM = "sale-center-id";
        private const string SALE_LOCATION_NAME_PARAM = "sale-location-name";
        private const string TICKET_BARCODE_PARAM = "ticket-barcode";
        private const string TICKET_GLOBAL_ID_PARAM = "ticket-global-id";
        private readonly ITelemetry telemetry;

        public ExportOpenedTicketsHttpHandler(IObjectPersister<ServerSettings> settingsStore, Bus.IBus bus, ISystemEnvironment environment, IMachineIdGenerator machineIdGenerator,
            ILicenseManager licenseManager, ITelemetry telemetry) : base(
                settingsStore,
                bus,
                environment,
                machineIdGenerator,
                licenseManager)
        {
            this.telemetry = telemetry;
        }
        protected override void ProcessApiRequest()
        {
            var stopwatch = Stopwatch.StartNew();

            int? saleCenterId;
            string saleLocationName;

            // The location is checked first because its two parameters must come together. A
            // location error is therefore reported before the barcode or the global id is looked
            // at.
            if (!TryParseLocation(out saleCenterId, out saleLocationName))
                return;

            int? idFromBarcode;
            if (!TryParseBarcode(TICKET_BARCODE_PARAM, Localize.Text(Res.Msg.MSG_INTEGRATION_SERVICE_HTTP_API_TICKET_BARCODE_FORMAT_IS_INVALID), out idFromBarcode))
                return;

            Guid ticketGlobalId;
            if(!TryParseGuid(TICKET_GLOBAL_ID_PARAM, Localize.Text(Res.Msg.MSG_INTEGRATION_SERVICE_HTTP_API_TICKET_GLOBAL_ID_IS_INVALID), out ticketGlobalId))
                return;

            // Example: sale-center-id=3 with sale-location-name set, plus a ticket-barcode, counts
            // as two filters, so the request is refused as a bad request.
            if(!EnsureAtMostOneFilterIsActive(saleCenterId, saleLocationName, idFromBarcode, ticketGlobalId))
                return;

            var message = new ExportOpenedTicketsRequest
            {
                Sender = GetSender(),
                Params = new ExportOpenedTicketsParamsDTO
                {
                    GlobalId = ticketGlobalId,
                    Id = idFromBarcode,
                    SaleCenterId = saleCenterId,
                    SaleLocationName = saleLocationName
                },
                Format = GetSerializationFormat(Request)
            };

            var response = GetBusResponse<ExportOpenedTicketsResponse>(message);
            ReturnResponse(response.Data, GetResponseContentType(message.Format));

            telemetry.IntegrationServicesOpenedTicketsExported(Request.RawUrl, message.Format, response.Data.Length, stopwatch.ElapsedMilliseconds);
        }
        /// <summary>
        /// Counts how many filters are set and writes a bad request when there is more than one.
        /// The return value tells the caller whether to go on. Zero filters is allowed.
        /// </summary>
        private bool EnsureAtMostOneFilterIsActive(int? saleCenterId, string saleLocationName, int? idFromBarcode, Guid ticketGlobalId)
        {
            int activeFilters = 0;

            // The location counts as one filter only when both parts are present, which
            // TryParseLocation has already ensured for any request that gets this far.
            if (saleCenterId.HasValue && !String.IsNullOrEmpty(saleLocationName))
                activeFilters++;

            if (idFromBarcode.HasValue)
                activeFilters++;

            // Guid.Empty is treated as no global-id filter.
            if (ticketGlobalId != Guid.Empty)
                activeFilters++;

            if (activeFilters > 1)
                ReturnBadRequest(Localize.Text(Res.Msg.MSG_INTEGRATION_SERVICE_HTTP_API_ONLY_ONE_FILTER_IS_INVALID));

            return activeFilters <= 1;
        }

        /// <summary>
        /// An absent or empty barcode is not an error: the method returns true with a null id. A
        /// barcode that is present must decode as a Ticket entity through BarcodeEncoder. Otherwise
        /// the given message is returned as a bad request, and false ends the request.
        /// </summary>
        private bool TryParseBarcode(string paramName, string errorMessage, out int? idFromBarcode)
        {
            idFromBarcode = null;
            string barcode = Request.QueryString[paramName];
            if(string.IsNullOrEmpty(barcode))
                return true;

            int val;
            if(BarcodeEncoder.TryDecodeId(BarcodeEncoder.EntityType.Ticket, barcode, out val))
            {
                idFromBarcode = val;
                return true;
            }

            ReturnBadRequest(errorMessage);
            return false;
        }
        /// <summary>
        /// Reads the two location parameters as a pair. The name is returned as given, and the
        /// center id is set only after it parses as an Int32.
        /// </summary>
        private bool TryParseLocation(out int? saleCenterId, out string saleLocationName)
        {
            saleLocationName = Request.QueryString[SALE_LOCATION_NAME_PARAM];
            saleCenterId = null;

            string centerParam = Request.QueryString[SALE_CENTER_ID_PARAM];

            // The XOR is true when exactly one of the two is missing, such as a center id with no
            // name, and that incomplete location is rejected.
            if (String.IsNullOrEmpty(centerParam) ^ String.IsNullOrEmpty(saleLocationName))
            {
                ReturnBadRequest(Localize.Text(Res.Msg.MSG_INTEGRATION_SERVICE_HTTP_API_SALE_CENTER_ID_IS_REQUIRED));
                return false;
            }
            if(String.IsNullOrEmpty(centerParam) && String.IsNullOrEmpty(saleLocationName))
            {
                // no se indica ubicación, no hay nada que parsear ni validar
                return true;
            }

            int parsedCenterId;
            // A non-numeric or out-of-range center id, such as abc or a value above
            // Int32.MaxValue, is refused with its own message.
            if (!Int32.TryParse(centerParam, out parsedCenterId))
            {
                ReturnBadRequest("El formato de sale-center-id es incorrecto");
                return false;
            }

            saleCenterId = parsedCenterId;

            return true;
        }
    }
}
