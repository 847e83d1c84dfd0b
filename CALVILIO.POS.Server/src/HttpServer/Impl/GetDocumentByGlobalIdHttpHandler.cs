/*
 * Looks up one document by its global id and returns it through the HTTP API. The globalId query
 * parameter is parsed as a Guid, and a GetDocumentByGlobalIdRequest is sent on the bus. The
 * reply's bytes are written with the content type of the requested serialization format, and then
 * telemetry records the format and the elapsed time.
 */
using System;
using System.Diagnostics;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;

namespace CALVILIO.POS.Server.HttpServer.Impl
{
    public class GetDocumentByGlobalIdHttpHandler : ApiHttpHandler
    {
        private const string DOCUMENT_GLOBAL_ID_PARAM = "globalId";
        private readonly ITelemetry telemetry;

        public GetDocumentByGlobalIdHttpHandler(IObjectPersister<ServerSettings> settingsStore, IBus bus,
            ISystemEnvironment environment, IMachineIdGenerator machineIdGenerator, ILicenseManager licenseManager,
            ITelemetry telemetry)
            : base(settingsStore, bus, environment, machineIdGenerator, licenseManager)
        {
            this.telemetry = telemetry;
        }

        protected override void ProcessApiRequest()
        {
            var stopwatch = Stopwatch.StartNew();
            Guid documentGlobalId;
            // A false result from the Guid parser ends the request, with nothing sent on the bus.
            if (!TryParseGuid(DOCUMENT_GLOBAL_ID_PARAM, Localize.Text(Res.Msg.MSG_INTEGRATION_SERVICE_HTTP_API_GLOBAL_ID_IS_REQUIRED), out documentGlobalId))
                return;

            // The format is computed once and used for the request, the response content type and
            // telemetry, so all three agree.
            var serializationFormat = GetSerializationFormat(Request);

            var message = new GetDocumentByGlobalIdRequest
            {
                Sender = GetSender(),
                GlobalId = documentGlobalId,
                Format = serializationFormat
            };

            var response = GetBusResponse<GetDocumentByGlobalIdResponse>(message);
            ReturnResponse(response.Data, GetResponseContentType(serializationFormat));

            telemetry.IntegrationServicesDocumentByIdSearched(serializationFormat, stopwatch.ElapsedMilliseconds);
        }

    }
}
