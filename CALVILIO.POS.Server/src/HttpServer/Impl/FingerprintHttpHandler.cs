/*
 * Receives a fingerprint result posted as JSON and hands its data to a stored entry. The body is
 * parsed into a JObject, and then Data (Base64) and Guid are extracted into a Result. Any failure
 * writes a bad request and stops. On success, the entry for that Guid is retrieved from the result
 * store and given the decoded bytes, and an empty plain-text response is returned.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Services;
using log4net;
using Newtonsoft.Json.Linq;

namespace CALVILIO.POS.Server.HttpServer.Impl
{
    public class FingerprintHttpHandler : HttpHandler
    {
        private readonly IFingerprintResultStore store;

        public FingerprintHttpHandler(IFingerprintResultStore store)
        {
            this.store = store;
        }

        protected override void Process()
        {
            Result result;
            JObject json;
            // The short-circuit order matters: ValidateResult runs only when parsing produced an
            // object, since json is null after a parse failure.
            if (!ValidateJson(out json) || !ValidateResult(json, out result))
                return;

            // Apply receives the retrieved entry, and SetData passes the decoded bytes to it.
            store.Retrieve(result.Guid).Apply(x => x.SetData(result.Data));
            ReturnResponse(string.Empty, "plain/text");
        }

        private bool ValidateJson(out JObject json)
        {
            try
            {
                json = JObject.Parse(GetContent());
                return true;
            }
            catch (Exception ex)
            {
                if (Log.IsDebugEnabled)
                    Log.Debug("El formato del json recibido no es válido", ex);
                ReturnBadRequest(Localize.Text(Res.Msg.MSG_INTEGRATION_SERVICE_HTTP_API_PRINT_INVALID_JSON, ex.Message));
                json = null;
                return false;
            }
        }

        private bool ValidateResult(JObject json, out Result result)
        {
            // Data is checked before Guid, so a body missing both reports only the missing-data
            // message.
            var data = json.SelectToken("Data");
            if (data == null)
            {
                result = null;
                ReturnBadRequest(Localize.Text(Res.Msg.MSG_FINGERPRINT_DATA_IS_REQUIRED));
                return false;
            }

            var guid = json.SelectToken("Guid");
            if (guid == null)
            {
                result = null;
                ReturnBadRequest(Localize.Text(Res.Msg.MSG_FINGERPRINT_GUID_IS_REQUIRED));
                return false;
            }

            // A malformed Base64 string or Guid text throws here. The exception is logged as a
            // warning and turned into a bad request.
            try
            {
                result = new Result
                {
                    Data = Convert.FromBase64String(data.Value<string>()),
                    Guid = new Guid(guid.Value<string>())
                };
                return true;
            }
            catch(Exception ex)
            {
                Log.Warn("No ha sido posible obtener los datos para registrar la huella", ex);
                result = null;
                ReturnBadRequest(Localize.Text(Res.Msg.MSG_INTEGRATION_SERVICE_HTTP_API_FINGERPRINT_INVALID_DATA_FORMAT));
                return false;
            }
        }

        /// <summary>
        /// Holds the decoded payload bytes and the Guid that selects the stored entry.
        /// </summary>
        private class Result
        {
            public byte[] Data;
            public Guid Guid;
        }
    }
}
