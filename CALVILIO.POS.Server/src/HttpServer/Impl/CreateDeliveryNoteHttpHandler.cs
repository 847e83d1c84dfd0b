/*
 * Creates a delivery note from a ticket posted to the integration API. The body is parsed as XML
 * or JSON, using the same Accept-based choice that sets the reply format. It is mapped onto a
 * CreateDeliveryNoteRequest and sent through the bus. The reply's Data goes back with the matching
 * content type, and then telemetry records the format and elapsed time. Optional values absent
 * from the body become empty strings.
 */
using System.Diagnostics;
using System.Xml.Linq;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.IntegrationServices.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;
using CALVILIO.POS.Server.HttpServer.Impl;
using CALVILIO.POS.Server.IntegrationServices.Impl;
using Newtonsoft.Json.Linq;
using StringExtensions = CALVILIO.Common.Extensions.StringExtensions;

namespace CALVILIO.POS.Server.HttpServer.Impl;

public class CreateDeliveryNoteHttpHandler : ApiHttpHandler
{
    private readonly ITelemetry telemetry;

    public CreateDeliveryNoteHttpHandler(IObjectPersister<ServerSettings> settingsStore, IBus bus, ISystemEnvironment environment, IMachineIdGenerator machineIdGenerator, ILicenseManager licenseManager, ITelemetry telemetry) : base(settingsStore, bus, environment, machineIdGenerator, licenseManager)
    {
        this.telemetry = telemetry;
    }

    protected override void ProcessApiRequest()
    {
        // Times parsing, the bus call and writing the reply together.
        var stopwatch = Stopwatch.StartNew();
        var serializationFormat = GetSerializationFormat(Request);
        // The body must use the format the client asks to receive, because the parser is chosen
        // from Accept and not from Content-Type.
        var requestBody = GetRequestBody();

        // The three optional wrappers are unwrapped to empty strings when absent. Every other
        // field is copied exactly as deserialized.
        var request = new CreateDeliveryNoteRequest
        {
            Sender = GetSender(),
            Format = serializationFormat,
            TicketGlobalId = requestBody.TicketGlobalId,
            PosId = requestBody.PosId,
            UserId = requestBody.UserId,
            Date = requestBody.Date,
            InvoiceCanBeEmitted = requestBody.InvoiceCanBeEmitted,
            Print = requestBody.Print,
            Notes = requestBody.Notes,
            CustomerDocumentNumber = requestBody.CustomerDocumentNumber.IsPresent ? requestBody.CustomerDocumentNumber.Value : string.Empty,
            CustomerId = requestBody.Customer.Id,
            CustomerFiscalName = requestBody.Customer.FiscalName,
            CustomerCif = requestBody.Customer.Cif,
            CustomerStreet = requestBody.Customer.Street,
            CustomerCity = requestBody.Customer.City,
            CustomerRegion = requestBody.Customer.Region,
            CustomerZipCode = requestBody.Customer.ZipCode,
            CustomerApplySurcharge = requestBody.Customer.ApplySurcharge,
            CustomerCountryCode = requestBody.Customer.CountryCode.IsPresent ? requestBody.Customer.CountryCode.Value : string.Empty,
            CustomerAccountCode = requestBody.Customer.AccountCode.IsPresent ? requestBody.Customer.AccountCode.Value : string.Empty
        };
        // An error reply throws here, so no response is written and telemetry is skipped. The base
        // Process then returns a 500.
        var response = this.GetBusResponse<CreateDeliveryNoteResponse>(request);

        ReturnResponse(response.Data, GetResponseContentType(serializationFormat));
        
        // Runs only after a successful reply has been written.
        telemetry.IntegrationServicesDeliveryNoteCreated(serializationFormat, stopwatch.ElapsedMilliseconds);
    }

    /// <summary>
    /// Reads the body and builds RequestBody from the XML root element or from a JSON object,
    /// depending on the Accept-based format.
    /// </summary>
    private RequestBody GetRequestBody()
    {
        var content = GetContent();

        if (GetSerializationFormat(Request) == SerializationFormat.Xml)
        {
            var xml = XDocument.Parse(content);

            return XElementSerializer.Deserialize<RequestBody>(xml.Root);
        }
        else
        {
            var ticket = JObject.Parse(content);

            return JObjectSerializer.Deserialize<RequestBody>(ticket);
        }
    }

    /// <summary>
    /// Shape of the posted document, filled by XElementSerializer or JObjectSerializer.
    /// </summary>
    private class RequestBody
    {
        public string TicketGlobalId { get; set; }

        public int PosId { get; set; }

        public int UserId { get; set; }

        public DateTime Date { get; set; }

        public bool InvoiceCanBeEmitted { get; set; }

        public bool Print { get; set; }

        public CustomerInDocumentModel Customer { get; set; }

        /// <summary>
        /// Wrapped so that an absent value can be told apart from a present one. IsPresent is
        /// checked when mapping.
        /// </summary>
        public CALVILIO.POS.Server.Extensions.XOptional<string> CustomerDocumentNumber { get; set; }

        [SerializeAsChild]
        public string Notes { get; set; }
    }
}
