/*
 * Serves an export of business-day data over the HTTP API. The query string becomes an
 * ExportDataRequest that is sent on the bus, and the returned bytes are written back with a
 * content type that matches the requested serialization format. The query parameters are parsed
 * one after another, and the first one that fails ends the request before anything reaches the
 * bus. After the response is written, telemetry records the URL, format, payload size and elapsed
 * time.
 */
using System;
using System.Diagnostics;
using CALVILIO.Common.System;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Bus.IntegrationServices.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;

namespace CALVILIO.POS.Server.HttpServer.Impl
{
    public class ExportAllHttpHandler : ApiHttpHandler
    {
        private const string FILTER_QUERY_PARAM = "filter";
        private const string BUSINESS_DAY_QUERY_PARAM = "business-day";
        private const string WORKPLACES_QUERY_PARAM = "workplaces";
        private const string INCLUDE_PROCESSED_QUERY_PARAM = "include-processed";
        private readonly ITelemetry telemetry;

        public ExportAllHttpHandler(IObjectPersister<ServerSettings> settingsStore, IBus bus,
            ISystemEnvironment environment, IMachineIdGenerator machineIdGenerator, ILicenseManager licenseManager,
            ITelemetry telemetry)
            : base(settingsStore, bus, environment, machineIdGenerator, licenseManager)
        {
            this.telemetry = telemetry;
        }

        protected override void ProcessApiRequest()
        {
            var stopwatch = Stopwatch.StartNew();

            DateTime businessDay;
            // business-day must follow the yyyy-MM-dd pattern: a four-digit year, then a two-digit
            // month and a two-digit day. SystemTime.Today() is passed to the helper along with the
            // localized error text, and a false result ends the request.
            if (!TryParseDate(BUSINESS_DAY_QUERY_PARAM, "yyyy-MM-dd", Localize.Text(Res.Msg.MSG_INTEGRATION_SERVICE_HTTP_API_BUSINESS_DAY_FORMAT_IS_INVALID), SystemTime.Today(), out businessDay))
                return;

            bool includeProcessed;
            if (!TryParseBoolean(INCLUDE_PROCESSED_QUERY_PARAM, Localize.Text(Res.Msg.MSG_INTEGRATION_SERVICE_HTTP_API_INCLUDE_PROCESSED_FORMAT_IS_INVALID), false, out includeProcessed))
                return;

            int[] workplaces;
            // workplaces is parsed into an int array, with null given where the other helpers take
            // their default values, so WorkplaceIds can reach the bus as null.
            if (!TryParseArrayOfInts(WORKPLACES_QUERY_PARAM, Localize.Text(Res.Msg.MSG_INTEGRATION_SERVICE_HTTP_API_WORKPLACES_FORMAT_IS_INVALID), null, out workplaces))
                return;

            // The type filter is read with no validity check, so this parameter has no
            // early-return path.
            string[] types = GetArrayOfTypes(FILTER_QUERY_PARAM);

            var message = new ExportDataRequest
            {
                Sender = GetSender(),
                Params = new ExportDataParamsDTO
                {
                    BusinessDay = businessDay,
                    Types = types,
                    WorkplaceIds = workplaces,
                    IncludeProcessed = includeProcessed
                },
                Format = GetSerializationFormat(Request)
            };

            var response = GetBusResponse<ExportDataResponse>(message);
            ReturnResponse(response.Data, GetResponseContentType(message.Format));

            // Telemetry runs only after the response has been written, so a bus call that throws
            // records nothing. The elapsed time covers parsing, the bus round trip and writing the
            // reply.
            telemetry.IntegrationServicesDocumentsExported(Request.RawUrl, message.Format, response.Data.Length, stopwatch.ElapsedMilliseconds);
        }
    }
}
