/*
 * Returns images for a short list of products through the HTTP API. ValidateProductIds reads the
 * products query parameter as a JSON array of ints and caps its length. Only a valid list is sent
 * on the bus in an ExportProductImagesRequest, and the reply's bytes are returned in the requested
 * serialization format. Telemetry then records the format, the number of products, the payload
 * size and the duration.
 */
using System.Collections.Generic;
using System.Diagnostics;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.IntegrationServices.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;
using Newtonsoft.Json;

namespace CALVILIO.POS.Server.HttpServer.Impl
{
    public class ExportProductImagesHttpHandler : ApiHttpHandler
    {
        private const string PRODUCTS_QUERY_PARAM = "products";
        /// <summary>
        /// Upper bound on product ids per request: 20 ids pass and 21 are refused.
        /// </summary>
        private const int MAX_PRODUCTS = 20;
        private ITelemetry telemetry;

        public ExportProductImagesHttpHandler(IObjectPersister<ServerSettings> settingsStore, IBus bus,
            ISystemEnvironment environment, IMachineIdGenerator machineIdGenerator, ILicenseManager licenseManager,
            ITelemetry telemetry)
            : base(settingsStore, bus, environment, machineIdGenerator, licenseManager)
        {
            this.telemetry = telemetry;
        }

        protected override void ProcessApiRequest()
        {
            var stopwatch = Stopwatch.StartNew();

            int[] products;
            if(!ValidateProductIds(out products))
                return;
            
            var message = new ExportProductImagesRequest
            {
                Sender = GetSender(),
                ProductIds = products,
                Format = GetSerializationFormat(Request)
            };

            var response = GetBusResponse<ExportProductImagesResponse>(message);
            ReturnResponse(response.Data, GetResponseContentType(message.Format));

            telemetry.IntegrationServicesProductImagesExported(message.Format, products.Length, response.Data.Length, stopwatch.ElapsedMilliseconds);
        }

        /// <summary>
        /// Returns true only with result holding the parsed ids. On each false path, a bad request
        /// has already been written.
        /// </summary>
        private bool ValidateProductIds(out int[] result)
        {
            result = null;

            // A missing or empty parameter gets the same message as a malformed one.
            if (string.IsNullOrEmpty(Request.QueryString[PRODUCTS_QUERY_PARAM]))
            {
                ReturnBadRequest(Localize.Text(Res.Msg.MSG_INTEGRATION_SERVICE_HTTP_API_PRODUCT_IDS_FORMAT_IS_INVALID));
                return false;
            }
            try
            {
                // The value must be a JSON array such as [12,15,40], which gives three ids. The
                // catch below turns any of these into a bad request: a parse error, a non-integer
                // element, or a literal null, whose null list makes ToArray throw.
                result = JsonConvert.DeserializeObject<List<int>>(Request.QueryString[PRODUCTS_QUERY_PARAM]).ToArray();
            }
            catch
            {
                ReturnBadRequest(Localize.Text(Res.Msg.MSG_INTEGRATION_SERVICE_HTTP_API_PRODUCT_IDS_FORMAT_IS_INVALID));
                return false;
            }
            // The limit message gets MAX_PRODUCTS as its format argument.
            if (result.Length > MAX_PRODUCTS)
            {
                ReturnBadRequest(Localize.Text(Res.Msg.MSG_INTEGRATION_SERVICE_HTTP_API_PRODUCT_IDS_LIMIT_EXCEEDED, 
                    MAX_PRODUCTS));
                return false;
            }
            return true;
        }
    }
}
