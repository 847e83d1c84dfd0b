/*
 * Exports master data through the HTTP API. An optional type filter and optional product-category
 * and stock-warehouse ids from the query string become an ExportMasterDataRequest sent on the bus.
 * The reply's bytes go back with the content type of the chosen serialization format. The URL,
 * format, size and duration are then sent to telemetry.
 */
using System.Diagnostics;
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
    public class ExportMasterHttpHandler : ApiHttpHandler
    {
        private const string FILTER_QUERY_PARAM = "filter";
        private const string CATEGORY_ID_QUERY_PARAM = "where-product-category-id";
        private const string WAREHOUSE_ID_QUERY_PARAM = "where-stock-warehouse-id";
        private readonly ITelemetry telemetry;

        public ExportMasterHttpHandler(IObjectPersister<ServerSettings> settingsStore, IBus bus,
            ISystemEnvironment environment, IMachineIdGenerator machineIdGenerator, ILicenseManager licenseManager,
            ITelemetry telemetry)
            : base(settingsStore, bus, environment, machineIdGenerator, licenseManager)
        {
            this.telemetry = telemetry;
        }

        protected override void ProcessApiRequest()
        {
            var stopwatch = Stopwatch.StartNew();
            
            // The filter is read first and has no failure path, so an invalid category id or
            // warehouse id is the only way this handler stops early.
            string[] types = GetArrayOfTypes(FILTER_QUERY_PARAM);

            int? categoryId;
            // A false result ends the request. Otherwise the parsed nullable value is copied as is
            // into CategoryIdToFilterProducts, or into WarehouseIdToFilterStocks for the warehouse
            // id.
            if (!TryParseNullableInt(CATEGORY_ID_QUERY_PARAM, Localize.Text(Res.Msg.MSG_INTEGRATION_SERVICE_HTTP_API_CATEGORY_ID_FORMAT_IS_INVALID), out categoryId))
                return;

            int? warehouseId;
            if (!TryParseNullableInt(WAREHOUSE_ID_QUERY_PARAM, Localize.Text(Res.Msg.MSG_INTEGRATION_SERVICE_HTTP_API_WAREHOUSE_ID_FORMAT_IS_INVALID), out warehouseId))
                return;

            var message = new ExportMasterDataRequest
            {
                Sender = GetSender(),
                Params = new ExportMasterDataParamsDTO
                {
                    Types = types,
                    CategoryIdToFilterProducts = categoryId,
                    WarehouseIdToFilterStocks = warehouseId
                },
                Format = GetSerializationFormat(Request)
            };

            var response = GetBusResponse<ExportMasterDataResponse>(message);
            ReturnResponse(response.Data, GetResponseContentType(message.Format));

            // Elapsed time is read after the response is written, so it includes the bus round
            // trip and the write.
            telemetry.IntegrationServicesMasterDataExported(Request.RawUrl, message.Format, response.Data.Length, stopwatch.ElapsedMilliseconds);
        }
    }
}
