/*
 * Runs a stored custom query through the integration API. The posted JSON names the query by
 * QueryGuid and supplies Params, and the bus executes it. The result's Data is returned as JSON,
 * and telemetry records the row count and elapsed time. Any failure inside, including malformed
 * JSON or a bus error, is answered with a 400 carrying the exception message, not with the base
 * handler's 500.
 */
using System.Collections.Generic;
using System.Diagnostics;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;
using CALVILIO.POS.Server.HttpServer.Impl;
using Newtonsoft.Json;

namespace CALVILIO.POS.Server.HttpServer.Impl;

public class CustomQueryHttpHandler : ApiHttpHandler
{
    private readonly ITelemetry telemetry;

    public CustomQueryHttpHandler(IObjectPersister<ServerSettings> settingsStore, IBus bus, ISystemEnvironment environment, IMachineIdGenerator machineIdGenerator, ILicenseManager licenseManager, ITelemetry telemetry) : base(settingsStore, bus, environment, machineIdGenerator, licenseManager)
    {
        this.telemetry = telemetry;
    }

    protected override void ProcessApiRequest()
    {
        try
        {
            var stopwatch = Stopwatch.StartNew();
            var xml = GetContent();
            // Throws on invalid JSON. A body of "null" leaves query null, and the next line then
            // throws; both cases end in the 400 below.
            var query = JsonConvert.DeserializeObject<Query>(xml);
            var request = new ExecuteCustomQueryRequest
            {
                Sender = GetSender(),
                Params = query.Params,
                QueryGuid = query.QueryGuid
            };
            var response = this.GetBusResponse<ExecuteCustomQueryResponse>(request);

            // Content type is plain "application/json" without the charset that
            // GetResponseContentType adds.
            ReturnResponse(JsonConvert.SerializeObject(response.Result.Data), "application/json");
            
            telemetry.IntegrationServicesCustomQueryExecuted(response.Result.Data.Rows.Count, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            ReturnBadRequest(Res.Msg.MSG_INTEGRATION_SERVICE_HTTP_API_CUSTOM_QUERY_ERROR.Text(ex.Message));
        }
    }

    private class Query
    {
        public string QueryGuid { get; set; }
        /// <summary>
        /// Json.NET fills object values with its own types, such as long for whole numbers, string,
        /// or JObject for nested objects.
        /// </summary>
        public IDictionary<string, object> Params { get; set; }
    }
}
