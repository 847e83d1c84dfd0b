/*
 * Asks the bus to generate data for the workplaces given in the workplaces query parameter.
 * MustHandleRequest limits handling to Hub installations. The handler waits for the bus reply but
 * ignores its content. Once the reply arrives, telemetry records the workplace count and the time,
 * and an empty plain-text response is written.
 */
using System.Diagnostics;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Hub.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;

namespace CALVILIO.POS.Server.HttpServer.Impl
{
    public class GenerateWorkplaceDataHttpHandler : ApiHttpHandler
    {
        private const string WORKPLACES_QUERY_PARAM = "workplaces";

        private readonly ITelemetry telemetry;

        public GenerateWorkplaceDataHttpHandler(IObjectPersister<ServerSettings> settingsStore, IBus bus,
            ISystemEnvironment environment, IMachineIdGenerator machineIdGenerator, ILicenseManager licenseManager,
            ITelemetry telemetry)
            : base(settingsStore, bus, environment, machineIdGenerator, licenseManager)
        {
            this.telemetry = telemetry;
        }

        /// <summary>
        /// Only the Hub installation type makes this handler take the request.
        /// </summary>
        protected override bool MustHandleRequest(ServerSettings settings)
        {
            return settings.InstallationType == InstallationType.Hub;
        }

        protected override void ProcessApiRequest()
        {
            var stopwatch = Stopwatch.StartNew();

            int[] workplaces;
            if (!TryParseArrayOfInts(WORKPLACES_QUERY_PARAM, Localize.Text(Res.Msg.MSG_INTEGRATION_SERVICE_HTTP_API_WORKPLACES_FORMAT_IS_INVALID), null, out workplaces))
                return;

            var message = new GenerateWorkplaceDataRequest
            {
                Sender = GetSender(),
                WorkplaceIds = workplaces
            };

            // The reply is discarded, but this call still holds the handler until the bus answers,
            // so the response below follows the bus's completion.
            GetBusResponse<GenerateWorkplaceDataResponse>(message);
            telemetry.IntegrationServicesWorkplaceDataGenerated(workplaces.Length, stopwatch.ElapsedMilliseconds);
            ReturnResponse(string.Empty, "plain/text");
        }
        
    }
}
