/*
 * Accepts a payment for a ticket over the integration HTTP API and forwards it to the bus as a
 * ProcessPaymentRequest. The body is read as XML or JSON, depending on the serialization format
 * the request declares. The same format is carried on the bus request and sets the content type of
 * the reply. The bus response data is written back unchanged. The elapsed time is then reported to
 * telemetry.
 */
using System.Diagnostics;
using System.Xml.Linq;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.IntegrationServices.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;
using CALVILIO.POS.Server.IntegrationServices.Impl;
using Newtonsoft.Json.Linq;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.HttpServer.Impl;

public class AddTicketPaymentHttpHandler(IObjectPersister<ServerSettings> settingsStore, IBus bus, ISystemEnvironment environment, IMachineIdGenerator machineIdGenerator, ILicenseManager licenseManager, ITelemetry telemetry)
    : ApiHttpHandler(settingsStore, bus, environment, machineIdGenerator, licenseManager)
{
    protected override void ProcessApiRequest()
    {
        var sw = Stopwatch.StartNew();
        // The format is read once and used three times: on the bus request, for the response
        // content type and in the telemetry call.
        var serializationFormat = GetSerializationFormat(Request);
        var body = GetRequestBody();
        var request = new ProcessPaymentRequest
        {
            Sender = GetSender(),
            TicketGlobalId = body.TicketGlobalId,
            PosId = body.PosId,
            UserId = body.UserId,
            Date = body.Date,
            PaymentMethodId = body.PaymentMethodId,
            Amount = body.Amount,
            PaidAmount = body.PaidAmount,
            ChangeAmount = body.ChangeAmount,
            TipAmount = body.TipAmount,
            ExtraInformation = body.ExtraInformation,
            Format = serializationFormat
        };
        // KeepOpen is copied only when the caller sent it, so an absent value leaves the request's
        // own default in place.
        body.KeepOpen.IfPresent(keepOpen => request.KeepOpen = keepOpen);
        var response = GetBusResponse<ProcessPaymentResponse>(request);
        ReturnResponse(response.Data, GetResponseContentType(serializationFormat));
        // This runs after the response is written, so the measured time includes the bus round
        // trip; if an earlier step throws, nothing is reported.
        telemetry.IntegrationServicesTicketPaymentAdded(serializationFormat, sw.ElapsedMilliseconds);
    }

    private RequestBody GetRequestBody()
    {
        var bodyText = GetContent();

        // Any format other than Xml is parsed as JSON.
        if(GetSerializationFormat(Request) != SerializationFormat.Xml)
        {
            return JObject.Parse(bodyText).Deserialize<RequestBody>();
        }
        return XDocument.Parse(bodyText).Root!.Deserialize<RequestBody>();
    }

    private class RequestBody
    {
        public string? TicketGlobalId { get; set; }
        public int PosId { get; set; }
        public int UserId { get; set; }
        public DateTime Date { get; set; }
        public int PaymentMethodId { get; set; }
        public decimal Amount { get; set; }
        public decimal PaidAmount { get; set; }
        public decimal ChangeAmount { get; set; }
        public decimal TipAmount { get; set; }
        /// <summary>
        /// XOptional separates "not sent" from an explicit false, which the IfPresent call in
        /// ProcessApiRequest relies on.
        /// </summary>
        public XOptional<bool> KeepOpen { get; set; }
        [SerializeAsChild]
        public string? ExtraInformation { get; set; }
    }
}
