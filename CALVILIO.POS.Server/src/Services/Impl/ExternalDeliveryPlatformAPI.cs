/*
 * Sends delivery orders to an external delivery platform over HTTP and reports whether the
 * platform took them. AssignDeliveryPerson looks up the order's address location in the cache,
 * reloads the customer, and posts an order payload to the delivery person's assign URL.
 * UnassignDeliveryPerson posts only the order serial number to the unassign URL. Both go through
 * ExecutePost, which sends camel-case JSON synchronously on one shared HttpClient and turns the
 * platform's status reply into a Result. Each public call reports success, the error message and
 * elapsed milliseconds to telemetry, and turns exceptions raised inside its try block into a
 * logged false return.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Text;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class ExternalDeliveryPlatformAPI : IExternalDeliveryPlatformAPI
    {
        /// <summary>
        /// Outcome of one platform call: success with an empty message when the platform accepts,
        /// or failure carrying the platform's rejection reason.
        /// </summary>
        private class Result
        {
            public Result(bool success, string errorMessage)
            {
                Success = success;
                ErrorMessage = errorMessage;
            }

            public bool Success { get; }
            public string ErrorMessage { get; }
        }
        
        private readonly log4net.ILog log;
        private readonly ISystemEnvironment environment;
        private readonly IAddressLocationCache addressLocationCache;
        private readonly ICustomerRepository customerRepository;
        private readonly ITelemetry telemetry;
        /// <summary>
        /// Static, so every instance shares one client and its connections; headers and content are
        /// set on a new HttpRequestMessage per call, so no request data is kept on the client.
        /// </summary>
        private static readonly HttpClient httpClient = HttpClientFactory.Create();

        public ExternalDeliveryPlatformAPI(ILog log,ISystemEnvironment environment,IAddressLocationCache addressLocationCache,ICustomerRepository customerRepository,ITelemetry telemetry)
        {
            this.log = log;
            this.environment = environment;
            this.addressLocationCache = addressLocationCache;
            this.customerRepository = customerRepository;
            this.telemetry = telemetry;
        }

        public bool AssignDeliveryPerson(SalesOrder order, User deliveryPerson, out string errorMessage)
        {
            // Started before the try so that both the success and failure telemetry include the
            // time spent on the location lookup and the customer load.
            var sw = Stopwatch.StartNew();
            try
            {
                // Throws with the order's serial number and address when the cache has no location
                // for it; the catch below turns that into a false return, so nothing is posted for
                // an unlocated address.
                var deliveryAddressLocation = addressLocationCache.GetLocation(order.DeliveryAddress)
                    .GetValueOrThrow(
                        $"La dirección de entrega del pedido {order.SerialNumber} no esta localizada {order.DeliveryAddress} ");
                // The customer is loaded again only for the telephone; the name sent comes from
                // the order's own customer.
                var customer = customerRepository.FindById(order.Customer.Id);
                // The anonymous object becomes the JSON body, and ExecutePost camel-cases its
                // names, so SalesOrderId is sent as salesOrderId and Lat as lat. Summary holds one
                // entry per ticket line with a built description, the quantity and the line total.
                var result = ExecutePost(deliveryPerson.AssignOrderUrl, new
                {
                    SalesOrderId = order.SerialNumber.ToString(),
                    DeliveryAddress = new
                    {
                        Street = order.DeliveryAddress.Street,
                        City = order.DeliveryAddress.City,
                        State = order.DeliveryAddress.Region,
                        ZipCode = order.DeliveryAddress.ZipCode,
                        Lat = deliveryAddressLocation.Latitude,
                        Lon = deliveryAddressLocation.Longitude,
                    },
                    Time = SystemTime.NowTruncToSeconds(),
                    CustomerName = order.Customer.FiscalName,
                    CustomerTelephone = customer.Telephone,
                    Notes = order.Notes,
                    TotalAmount = order.Amount.Total,
                    Summary = order.Ticket.Lines.Select(line => new { Text = GetProductDescription(line), Quantity = line.Quantity, Amount = line.TotalAmount})


                });
                // A rejection is not an exception here: success is false and errorMessage carries
                // the platform's reason.
                errorMessage = result.ErrorMessage;
                var success = result.Success;
                telemetry.ExternalDeliveryPlatformAssignDeliveryPerson(deliveryPerson.AssignOrderUrl,success,errorMessage,sw.ElapsedMilliseconds);
                return success;
            }
            catch (Exception e)
            {
                log.Error(Localize.Text(Res.Msg.MSG_COULD_NOT_ASSIGN_DELIVERY_PERSON, e.Message));
                // Location, repository, HTTP and reply-format failures all end here alike, and the
                // caller sees only the exception message.
                errorMessage = e.Message;
                telemetry.ExternalDeliveryPlatformAssignDeliveryPerson(deliveryPerson.AssignOrderUrl,false,errorMessage,sw.ElapsedMilliseconds);
                return false;
            }
        }

        /// <summary>
        /// Builds one summary line: the product's sale format name, then " Size/Color" only when
        /// both the size and the color have a non-zero id, then the localized add-in word and the
        /// add-ins' sale format names joined by commas. For example size M, color Red and add-ins A
        /// and B give "Name M/Red &lt;word&gt; A,B".
        /// </summary>
        private string GetProductDescription(TicketLine line)
        {
            var sb = new StringBuilder();
            sb.Append(line.Product.SaleFormatName);
            if (line.Product.Color.Id!=0 && line.Product.Size.Id!=0)
            {
                sb.Append($" {line.Product.Size.Name}/{line.Product.Color.Name}");
            }

            if (line.Addins.Any())
            {
                sb.Append($" {Localize.Text(Res.Msg.MSG_WITH_ADDIN)} {string.Join(",", line.Addins.Select(x => x.SaleFormatName).ToArray())}");
            }
            return sb.ToString();
        }

        public bool UnassignDeliveryPerson(SalesOrder order, User deliveryPerson, out string errorMessage)
        {
            // Runs outside the try, so a delivery person with no id makes this method throw
            // instead of returning false.
            Check.Require(deliveryPerson.Id > 0, "El pedido no tiene repartidor asignado y no se puede desasignar");
            var sw = Stopwatch.StartNew();
            try
            {
                var result = ExecutePost(deliveryPerson.UnassignOrderUrl, new {SalesOrderId = order.SerialNumber.ToString() });
                errorMessage = result.ErrorMessage;
                var success = result.Success;
                telemetry.ExternalDeliveryPlatformUnassignDeliveryPerson(deliveryPerson.UnassignOrderUrl,success,errorMessage,sw.ElapsedMilliseconds);
                return success;
            }
            catch (Exception e)
            {
                log.Error(Localize.Text(Res.Msg.MSG_COULD_NOT_UNASSIGN_DELIVERY_PERSON, e.Message));
                errorMessage = e.Message;
                telemetry.ExternalDeliveryPlatformUnassignDeliveryPerson(deliveryPerson.UnassignOrderUrl,false,errorMessage,sw.ElapsedMilliseconds);
                return false;
            }
        }
            
        /// <summary>
        /// Serializes the body as indented camel-case JSON and posts it with a JSON Accept header
        /// and a header carrying the application version. The whole response text is read before
        /// the status code is checked, so an error body can go into the exception. A non-success
        /// HTTP status throws with the code, reason phrase and body; otherwise the "status" field
        /// decides the Result as described below.
        /// </summary>
        private Result ExecutePost<T>(string url, T body)
        {
            var bodyAsString = JsonConvert.SerializeObject(body,new JsonSerializerSettings()
            {
                ContractResolver = new DefaultContractResolver
                {
                    NamingStrategy = new CamelCaseNamingStrategy(),
                },
                Formatting = Formatting.Indented,
            });
            log.DebugFormat("Enviando a Plataforma de Reparto ({0}): {1}", url, bodyAsString);
            using (var message = new HttpRequestMessage(HttpMethod.Post,
                url))
            {
                message.Content = new StringContent(bodyAsString, Encoding.UTF8, "application/json");
                message.Headers.Accept.Add(
                    new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                message.Headers.TryAddWithoutValidation("Agora-Version", environment.ApplicationVersion);
                // Send is the synchronous HttpClient call, so the calling thread blocks until the
                // platform replies.
                using (var httpResponse = httpClient.Send(message))
                {
                    string result;
                    using (var stream = httpResponse.Content.ReadAsStream())
                    using (var sw = new System.IO.StreamReader(stream, true))
                    {
                        result = sw.ReadToEnd();
                    }

                    if (!httpResponse.IsSuccessStatusCode)
                    {
                        throw new InvalidOperationException
                        (
                            "No ha sido posible procesar la petición a Plataforma de Reparto: {0} " +
                            ((int) httpResponse.StatusCode) + " " +
                            httpResponse.ReasonPhrase + ". " + result);
                    }

                    // The reply is read as a JSON object whose fields are looked up by name below.
                    var response = (JObject) JsonConvert.DeserializeObject(result);
                    if (!response.ContainsKey("status"))
                    {
                        throw new InvalidOperationException(
                            "La respuesta de la Plataforma de Reparto no tiene un formato válido. Falta el campo 'status': {0}".F(result));
                    }

                    // Compared lower-cased, so "Accepted" or "ACCEPTED" count as accepted too.
                    if (response.Value<string>("status").ToLower() == "accepted")
                    {
                        return new Result(true, string.Empty);
                    }
                    if (response.Value<string>("status").ToLower() == "rejected")
                    {
                        // A rejection without a non-empty reason counts as a malformed reply and
                        // throws, so a false Result always carries some text.
                        if (!response.ContainsKey("reason") ||
                            string.IsNullOrEmpty(response.Value<string>("reason")))
                        {
                            throw new InvalidOperationException(
                                "La respuesta de la Plataforma de Reparto no tiene un formato válido. Falta un campo 'reason' con valor: {0}".F(result));
                        }
                        return new Result(false, response.Value<string>("reason"));
                    }
                    throw new InvalidOperationException(
                        "La respuesta de la Plataforma de Reparto no tiene un formato válido: {0}".F(result));
                }
            }
        }
    }
}
