/*
 * Imports data posted in the request body. The content and the requested serialization format are
 * sent on the bus as an ImportDataRequest. Telemetry records the outcome. A failed import becomes
 * an internal server error carrying the bus's error message, and a successful one gets an empty
 * plain-text reply.
 */
using System.Diagnostics;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Bus.IntegrationServices.Messages;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;

namespace CALVILIO.POS.Server.HttpServer.Impl
{
    public class ImportHttpHandler : ApiHttpHandler
    {
        private readonly ITelemetry telemetry;

        public ImportHttpHandler(IObjectPersister<ServerSettings> settingsStore, IBus bus, 
            ISystemEnvironment environment, IMachineIdGenerator machineIdGenerator, ILicenseManager licenseManager, 
            ITelemetry telemetry) 
            : base(settingsStore, bus, environment, machineIdGenerator, licenseManager)
        {
            this.telemetry = telemetry;
        }
        
        protected override void ProcessApiRequest()
        {
            var stopwatch = Stopwatch.StartNew();

            var message = new ImportDataRequest {
                Sender = GetSender(),
                Data = GetContent(),
                Format = GetSerializationFormat(Request)
            };

            var response = GetBusResponse<ImportDataResponse>(message);
            // Telemetry is recorded before the success check, so both successful and failed
            // imports are counted, with Success telling them apart.
            telemetry.IntegrationServicesDataImported(message.Format, message.Data.Length, response.Success, stopwatch.ElapsedMilliseconds);
            if (!response.Success)
            {
                ReturnInternalServerError(response.ErrorMessage);
                return;
            }
            ReturnResponse(string.Empty, "plain/text");
        }
    }
}
