/*
 * A client for a remote restaurant-reservation REST API, implementing the online-reservations
 * contract. Base URL and bearer token come from server settings loaded once at construction, and
 * can be replaced by subclasses through two virtual getters. Every operation builds a JSON request
 * with CreateHttpRequest and sends it with SendRequest, which logs both directions and turns any
 * failure into a DomainException. Reads deserialise the remote JSON into the nested private
 * classes and map them to OnlineReservationInListDTO. Writes serialise anonymous objects, and
 * table names are turned into remote table ids by fetching the full table list each time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.OnlineReservations.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Domain.OnlineReservations;
using CALVILIO.POS.Infrastructure.Configuration;
using Newtonsoft.Json;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.Http;
using log4net;
using Newtonsoft.Json.Linq;

namespace CALVILIO.POS.Infrastructure.OnlineReservations.Impl
{
    public class SpotlinkerAPI : IOnlineReservationsAPI
    {
        readonly ServerSettings settings;
        private readonly ILog log;
        /// <summary>
        /// One client per instance, reused for every request; calls use the synchronous Send, so
        /// each operation blocks until the response arrives.
        /// </summary>
        private readonly HttpClient httpClient = HttpClientFactory.Create();

        public SpotlinkerAPI(IObjectPersister<ServerSettings> settingsStore, ILog log)
        {
            this.log = log;
            // Loaded only here, so settings saved later are not seen by this instance.
            settings = settingsStore.Load();
        }

        /// <summary>
        /// With an empty or null location name every reservation of that day is returned, whatever
        /// its time. With a name, only reservations on that table within the current time window
        /// are kept. Results are always sorted by local start time.
        /// </summary>
        public OnlineReservationInListDTO[] GetAvailableReservations(DateTime date, string saleLocationName)
        {
            var reservations = GetAllReservations(date);

            if (!string.IsNullOrEmpty(saleLocationName)) {
                reservations = reservations.Where(reservation => IsForTable(saleLocationName, reservation) && IsCurrent(reservation));
            }

            return reservations.Select(ToAvailableReservationDTO).OrderBy(x => x.StartTime).ToArray();
        }

        /// <summary>
        /// The window is inclusive on both ends; with the clock at 21:00 it keeps reservations
        /// starting from 20:30 through 21:30. ToLocalTime treats an unspecified DateTime kind as
        /// UTC.
        /// </summary>
        private static bool IsCurrent(SpotlinkerApiReservation reservation)
        {
            var now = SystemTime.Now();
            var reservationTime = reservation.FechaUtc.ToLocalTime();
            return now.AddMinutes(-30) <= reservationTime && reservationTime <= now.AddMinutes(30);
        }

        private static bool IsForTable(string saleLocationName, SpotlinkerApiReservation reservation)
        {
            // Exact, case-sensitive comparison; a reservation spread over several tables matches
            // if any one of them has the name.
            return reservation.Mesas.Any(m => m.Nombre == saleLocationName);
        }

        public void SetSeated(string reservationId)
        {
            // The id must be numeric: Convert.ToInt32 throws FormatException on other text and
            // yields 0 for null.
            var httpRequest = CreateHttpRequest($"/api/v1/reservas/sentar_reserva", new HttpMethod("PATCH"), null, new { reserva_id = Convert.ToInt32(reservationId) });
            SendRequest(httpRequest);
        }

        public void UndoSetSeated(string reservationId)
        {
            // No exposed API
        }

        public void Cancel(string reservationId)
        {
            // No exposed API
        }

        /// <summary>
        /// Walk-in reservations send empty item and payment arrays but still send the print date
        /// and totals. Ticket.FrozenDate must have a value, or .Value throws
        /// InvalidOperationException. The net amount is sent twice, as a default-formatted string
        /// inside the ticket and as a number in importe_total.
        /// </summary>
        public void SetTicket(string documentNumber, OnlineReservation reservation, IEnumerable<Domain.Documents.DocumentPayment> payments)
        {
            var httpRequest = CreateHttpRequest($"/api/v1/reservas/liberar_reserva", new HttpMethod("PATCH"), null, new
            {
                ticket = new SpotlinkerApiTicket()
                         {
                             IdReserv = reservation.Code,
                             Items = reservation.IsWalkIn ? Array.Empty<SpotlinkerApiTicketItem>() : GetApiTicketItems(reservation.Ticket.Lines),
                             Payments = reservation.IsWalkIn ? Array.Empty<SpotlinkerApiPayment>() : GetApiTicketPayments(payments),
                             PrintDate = reservation.Ticket.FrozenDate.Value.ToString("yyyy-MM-dd HH:mm:ss"),
                             Total = reservation.Ticket.Amount.Net.ToString()
                         },
                reserva_id = Convert.ToInt32(reservation.Code),
                importe_total = reservation.Ticket.Amount.Net,
                comensales = reservation.Ticket.TableCompanions
            });
            SendRequest(httpRequest);

        }

        /// <summary>
        /// An explicit token overrides the stored one, so candidate credentials can be checked
        /// before they are saved. A non-success status returns false instead of throwing, but
        /// transport errors from Send propagate unwrapped.
        /// </summary>
        public bool ValidateCredentials(string apiToken)
        {
            var httpRequest = CreateHttpRequest("/api/v1/turnos", HttpMethod.Get, token: apiToken);
            using var response = httpClient.Send(httpRequest);
            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// Returns an empty Maybe, with no request sent, when no remote table has exactly that
        /// name. Otherwise it creates a walk-in reservation on that single table and returns the id
        /// the service assigns, read from the response's "id" property.
        /// </summary>
        public Maybe<string> SetOcuppied(string locationName, int companions, string hour)
        {
            var location = GetAllTables().FirstOrDefault(m => m.Nombre == locationName);
            if (location == null)
            {
                return Maybe<string>.Empty;
            }

            var httpRequest = CreateHttpRequest($"/api/v1/reservas/crear_reserva_de_paso", HttpMethod.Post, null, new
            {
                nombre = "De paso",
                comensales = companions,
                mesas = new int[] { location.Id },
                reservado = true,
                candado = false
            });
            var response = SendRequest<JObject>(httpRequest);
            return ((String)response["id"]).ToMaybe();
        }

        /// <summary>
        /// If the target table name is unknown the call silently does nothing; otherwise the
        /// reservation's tables are replaced by that one table.
        /// </summary>
        public void MoveReservation(string reservationId, string locationName)
        {
            var location = GetAllTables().FirstOrDefault(m => m.Nombre == locationName);
            if (location == null)
            {
                return;
            }

            var httpRequest = CreateHttpRequest($"/api/v1/reservas/modificar_mesas_reserva", new HttpMethod("PATCH"), null, new
            {
                reserva_id = Convert.ToInt32(reservationId),
                mesas = new int[] { location.Id }
            });
            SendRequest(httpRequest);
        }

        private IEnumerable<SpotlinkerApiReservation> GetAllReservations(DateTime date)
        {
            // Only the date part is sent, so the time of day in the argument has no effect.
            var request = CreateHttpRequest($"/api/v1/reservas?fecha={date:yyyy-MM-dd}", HttpMethod.Get);
            return this.SendRequest<SpotlinkerApiReservation[]>(request);
        }

        private IEnumerable<Mesa> GetAllTables()
        {
            var request = CreateHttpRequest($"/api/v1/mesas", HttpMethod.Get);
            return this.SendRequest<IEnumerable<Mesa>>(request);
        }



        /// <summary>
        /// Virtual so a subclass can supply the token from somewhere other than server settings.
        /// </summary>
        protected virtual string GetApiToken(ServerSettings settings)
        {
            return settings.SpotlinkerApiToken;
        }

        protected virtual string GetBaseUrl(ServerSettings settings)
        {
            return settings.SpotlinkerBaseUrl;
        }

        /// <summary>
        /// The path is appended to the base URL as is, so the two must meet at exactly one slash. A
        /// null token falls back to the stored one. A JSON body is attached even to GET requests,
        /// as an empty string when there is no content, and the full body is written to the debug
        /// log.
        /// </summary>
        private HttpRequestMessage CreateHttpRequest(string path, HttpMethod method, string token = null, object content = null) {
            var uri = GetBaseUrl(settings) + path;
            var httpRequest = new HttpRequestMessage(method, uri)
                              {
                                  Headers =
                                  {
                                      Authorization = new AuthenticationHeaderValue("Bearer", token ?? GetApiToken(settings)),
                                      Accept = { new MediaTypeWithQualityHeaderValue("application/json") }
                                  }
                              };
            var requestBody = content != null ? JsonConvert.SerializeObject(content) : "";
            httpRequest.Content = new StringContent(requestBody, Encoding.UTF8, "application/json");

            log.DebugFormat("Enviando petición a {0}. Body: {1}", uri, requestBody);
            return httpRequest;
        }

        /// <summary>
        /// The body is read before EnsureSuccessStatusCode, so an error status still has its body
        /// logged and copied into the exception message. A non-success status or HTTP failure
        /// becomes a DomainException carrying the body, which is empty if the failure came before
        /// it was read. Any other error, such as a timeout or bad JSON, becomes one carrying the
        /// exception message. Neither keeps the original as inner exception.
        /// </summary>
        private T SendRequest<T>(HttpRequestMessage request) {
            var responseBody = "";
            try {
                using var response = httpClient.Send(request);

                responseBody = new StreamReader(response.Content.ReadAsStream(), detectEncodingFromByteOrderMarks: true).ReadToEnd();

                log.DebugFormat("Recibida respuesta {0}", responseBody);

                response.EnsureSuccessStatusCode();

                return JsonConvert.DeserializeObject<T>(responseBody);
            } catch (HttpRequestException ex) {
                log.Warn($"Imposible acceder a Eveve. Error HTTP {ex.Message}: {responseBody}", ex);
                throw new DomainException("No ha sido posible procesar la petición a Spotlinker: " + responseBody);
            } catch (Exception ex) {
                log.Warn("Imposible acceder a Spotlinker. Intentando obtener detalles del error", ex);
                throw new DomainException("No ha sido posible procesar la petición a Spotlinker: " + ex.Message);
            }
        }

        /// <summary>
        /// Deserialises into object and discards the result; only the success check and error
        /// wrapping matter here.
        /// </summary>
        private void SendRequest(HttpRequestMessage request) {
            SendRequest<object>(request);
        }

        class Mesa {
            [JsonProperty("id")]
            public int Id { get; set; }

            [JsonProperty("nombre")]
            public string Nombre { get; set; }
        }

        class Menu {
            [JsonProperty("id")]
            public int Id { get; set; }

            [JsonProperty("nombre")]
            public string Nombre { get; set; }

            [JsonProperty("precio")]
            public decimal Precio { get; set; }
        }

        class Promo {
            [JsonProperty("id")]
            public int Id { get; set; }

            [JsonProperty("nombre")]
            public string Nombre { get; set; }

            [JsonProperty("descuento")]
            public string Descuento { get; set; }
        }

        class SpotlinkerPrepayment {
            [JsonProperty("id")]
            public int Id { get; set; }

            [JsonProperty("importe")]
            public decimal Importe { get; set; }

            [JsonProperty("texto_informativo")]
            public string? TextoInformativo { get; set; }
        }

        /// <summary>
        /// Shape of one reservation in the list response. The date fields are converted to local
        /// time wherever they are used, and the nullable fields may be absent.
        /// </summary>
        class SpotlinkerApiReservation {
            [JsonProperty("id")]
            public int Id { get; set; }

            [JsonProperty("num_personas")]
            public int NumPersonas { get; set; }

            [JsonProperty("fecha")]
            public DateTime FechaUtc { get; set; }

            [JsonProperty("fecha_fin")]
            public DateTime? FechaFinUtc { get; set; }

            [JsonProperty("estado")]
            public int Estado { get; set; }

            [JsonProperty("nombre")]
            public string Nombre { get; set; }

            [JsonProperty("apellidos")]
            public string Apellidos { get; set; }

            [JsonProperty("comentarios")]
            public string? Comentarios { get; set; }

            [JsonProperty("notas")]
            public string? Notas { get; set; }

            [JsonProperty("importe_total")]
            public decimal ImporteTotal { get; set; }

            [JsonProperty("turno_id")]
            public int TurnoId { get; set; }

            [JsonProperty("mesas")]
            public List<Mesa> Mesas { get; set; }

            [JsonProperty("menu")]
            public Menu? Menu { get; set; }

            [JsonProperty("promo")]
            public Promo? Promo { get; set; }

            [JsonProperty("cobros_realizados")]
            public List<SpotlinkerPrepayment> CobrosRealizados { get; set; }

            [JsonProperty("codigo_promo_agora")]
            public string? CodigoPromoAgora { get; set; }
        }

        /// <summary>
        /// Ticket payload sent when a reservation is released; every amount in it is preformatted
        /// text, not a number.
        /// </summary>
        class SpotlinkerApiTicket {
            [JsonProperty("id_reserv")]
            public string IdReserv { get; set; }

            [JsonProperty("items")]
            public SpotlinkerApiTicketItem[] Items { get; set; }

            [JsonProperty("payments")]
            public SpotlinkerApiPayment[] Payments { get; set; }

            [JsonProperty("printDate")]
            public string PrintDate { get; set; }

            [JsonProperty("total")]
            public string Total { get; set; }
        }

        class SpotlinkerApiTicketItem {
            [JsonProperty("productName")]
            public string ProductName { get; set; }

            [JsonProperty("amount")]
            public string Amount { get; set; }

            [JsonProperty("unitPrice")]
            public string UnitPrice { get; set; }

            [JsonProperty("totalPrice")]
            public string TotalPrice { get; set; }
        }

        class SpotlinkerApiPayment {
            [JsonProperty("type")]
            public string Type { get; set; }

            [JsonProperty("amount")]
            public string Amount { get; set; }
        }

        /// <summary>
        /// Notes joins, with CRLF, only the non-empty parts in this order: notes, comments, menu,
        /// promotion, prepayments. For example, notes "VIP" with no comments and no promotion give
        /// "VIP" followed by the menu line. A missing prepayment list counts as none, so the amount
        /// is 0. The end time falls back to the start time when the service gives none.
        /// </summary>
        private static OnlineReservationInListDTO ToAvailableReservationDTO(SpotlinkerApiReservation reservation) {
            var prepayments = reservation.CobrosRealizados ?? new List<SpotlinkerPrepayment>();
            var promoNote = ToMenuNote(reservation.Menu);
            var menuNote = ToPromoNote(reservation.Promo);
            var prepaymentsNote = ToPrepaymentsNote(prepayments);
            return new OnlineReservationInListDTO {
                                                      Companions = reservation.NumPersonas,
                                                      Customer = $"{reservation.Nombre} {reservation.Apellidos}",
                                                      Location = string.Join(", ", reservation.Mesas.Select(m => m.Nombre)),
                                                      Notes = string.Join("\r\n",
                                                                          new[] { reservation.Notas, reservation.Comentarios, promoNote, menuNote, prepaymentsNote }
                                                                              .Where(n => !string.IsNullOrEmpty(n))),
                                                      ReservationCode = $"{reservation.Id}",
                                                      PrepaymentAmount = prepayments.Sum(c => c.Importe),
                                                      StartTime = Convert.ToDateTime(reservation.FechaUtc).ToLocalTime(),
                                                      EndTime = Convert.ToDateTime(reservation.FechaFinUtc ?? reservation.FechaUtc).ToLocalTime(),
                                                      OfferCode = reservation.CodigoPromoAgora ?? string.Empty
                                                  };
        }

        private static string ToPromoNote(Promo? promo) {
            if (promo == null) {
                return string.Empty;
            }

            return $"Promoción: {promo.Nombre} ({promo.Descuento})";
        }

        private static string ToMenuNote(Menu? menu) {
            if (menu == null) {
                return string.Empty;
            }

            // C0 formats the price as currency in the current culture with no decimals.
            return $"Menú: {menu.Nombre} ({menu.Precio:C0})";
        }

        private static string ToPrepaymentsNote(IEnumerable<SpotlinkerPrepayment> prepayments) {
            if (!prepayments.Any()) {
                return string.Empty;
            }

            // Each prepayment goes on its own line as a currency amount in the current culture,
            // followed by its informative text in parentheses when present. Only the first line
            // carries the "Prepagos: " prefix.
            var joined = string.Join("\r\n", prepayments.Select(p => string.IsNullOrEmpty(p.TextoInformativo) ? $"{p.Importe:C}" : $"{p.Importe:c} ({p.TextoInformativo})"));
            return "Prepagos: " + joined;
        }

        private static SpotlinkerApiTicketItem[] GetApiTicketItems(IEnumerable<CALVILIO.POS.Domain.Ordering.TicketLine> lines) {
            // The name starts from the sale format name, with " size/color" added only when the
            // size id is positive, then each add-in name appended after a space. For example, a
            // product with size id 0 and add-ins "Leche" and "Azúcar" becomes "<name> Leche
            // Azúcar". The unit price is derived by dividing the line total by its quantity.
            return lines.Select(l => new SpotlinkerApiTicketItem {
                ProductName = l.Addins.Select(a => a.SaleFormatName).Aggregate(l.Product.Size.Id > 0 ? $"{l.Product.SaleFormatName} {l.Product.Size.Name}/{l.Product.Color.Name}" : l.Product.SaleFormatName,
                                                                               (acc, val) => $"{acc} {val}"),
                Amount = l.Quantity.ToString("F2"),
                UnitPrice = (l.TotalAmount / l.Quantity).ToCurrencyNoSymbolString(),
                TotalPrice = l.TotalAmount.ToCurrencyNoSymbolString()
            }).ToArray();
        }

        /// <summary>
        /// Each payment is reported by its method's name and its paid amount, formatted without a
        /// currency symbol.
        /// </summary>
        private static SpotlinkerApiPayment[] GetApiTicketPayments(IEnumerable<Domain.Documents.DocumentPayment> payments) {
            return payments.Select(p => new SpotlinkerApiPayment {
                Type = p.Method.Name,
                Amount = p.PaidAmount.ToCurrencyNoSymbolString()
            }).ToArray();
        }
    }
}
