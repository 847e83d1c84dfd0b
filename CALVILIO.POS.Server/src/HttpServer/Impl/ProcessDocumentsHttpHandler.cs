/*
 * Accepts a JSON array of documents through the integration API and forwards them on the bus as
 * one ProcessDocumentsRequest with the caller's sender data. It then reports the document count
 * and elapsed time to telemetry.
 */
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Bus.IntegrationServices.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;
using Newtonsoft.Json;

namespace CALVILIO.POS.Server.HttpServer.Impl
{
    public class ProcessDocumentsHttpHandler : ApiHttpHandler
    {
        private readonly ITelemetry telemetry;

        public ProcessDocumentsHttpHandler(IObjectPersister<ServerSettings> settingsStore, IBus bus, ISystemEnvironment environment, IMachineIdGenerator machineIdGenerator, ILicenseManager licenseManager, ITelemetry telemetry)
            : base(settingsStore, bus, environment, machineIdGenerator, licenseManager)
        {
            this.telemetry = telemetry;
        }

        protected override void ProcessApiRequest()
        {
            try
            {
                var stopWatch = System.Diagnostics.Stopwatch.StartNew();

                var json = this.GetContent();
                var request = new ProcessDocumentsRequest
                {
                    Sender = this.GetSender(),
                    Documents = JsonConvert.DeserializeObject<DocumentToProcessDTO[]>(json)
                };

                var response = this.GetBusResponse<ProcessDocumentsResponse>(request);

                // Telemetry is recorded once the bus replies, whether or not processing succeeded.
                this.telemetry.IntegrationServicesDocumentsProcessed(request.Documents.Length, stopWatch.ElapsedMilliseconds);

                // A reply that reports failure becomes a 500 carrying the bus's error message.
                if (!response.Success)
                {
                    this.ReturnInternalServerError(response.ErrorMessage);
                    return;
                }

                this.ReturnResponse(string.Empty, "plain/text");
            }
            catch
            {
                // Every exception is answered as a bad request about the document format, whether
                // it comes from malformed JSON, the bus call, or a body of null, which leaves
                // Documents null so Length throws.
                this.ReturnBadRequest(Localize.Text(Msg.MSG_INTEGRATION_SERVICE_HTTP_API_PROCESS_DOCUMENTS_FORMAT_IS_INVALID));
            }
        }
    }
}
