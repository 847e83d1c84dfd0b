/*
 * Connects the POS to the CoverManager reservation service over HTTP. It reads a day's
 * reservations page by page, drops hidden or unparsable ones, and turns each into a list DTO with
 * start and end times, combined notes and a prepaid amount. Seating, undoing a seat, cancelling,
 * walk-ins, table moves and finished tickets are each sent as a POST. Every call goes through
 * CreateHttpRequest, which builds the configured base URL plus path, adds the ApiKey header and a
 * JSON body, and then through SendRequest, which reads the reply, checks the HTTP status and the
 * "resp" field, and turns any failure into a DomainException.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.OnlineReservations.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Domain.OnlineReservations;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using DocumentPayment = CALVILIO.POS.Domain.Documents.DocumentPayment;
using TicketLine = CALVILIO.POS.Domain.Ordering.TicketLine;

namespace CALVILIO.POS.Infrastructure.OnlineReservations.Impl
{
    public class CoverManagerAPI : IOnlineReservationsAPI
    {
        /// <summary>
        /// Prepayment status is compared as an integer after Convert.ToInt32 on the string field,
        /// so "4" matches this value.
        /// </summary>
        private const int PREPAYMENT_STATUS_CONFIRMED = 4;
        /// <summary>
        /// Compared with Convert.ToString of the transfer_to_pos field, so only the exact text "1"
        /// counts as a transfer to the POS.
        /// </summary>
        private const string PREPAYMENT_TRANSFER_TO_POS = "1";

        #region private variables

        private readonly ILog log;
        private readonly ServerSettings settings;
        /// <summary>
        /// Shared by all instances. No default headers are set on it, so each request carries its
        /// own ApiKey header.
        /// </summary>
        private static readonly HttpClient httpClient = HttpClientFactory.Create();
        #endregion

        public CoverManagerAPI(IObjectPersister<ServerSettings> settingsStore, ILog log)
        {
            this.log = log;
            // Settings are read once here, so settings saved after construction are not seen by
            // this instance.
            settings = settingsStore.Load();
        }

        /// <summary>
        /// Requests pages from 0 upward until a page comes back empty, so there is always one extra
        /// call: two pages of data mean requests for pages 0, 1 and 2. The sale location name is
        /// passed on as the optional table segment of the URL.
        /// </summary>
        public OnlineReservationInListDTO[] GetAvailableReservations(DateTime date, string saleLocationName)
        {
            var allReservations = new List<CoverManagerApiReservation>();

            int page = 0;
            CoverManagerApiReservation[] apiReservations;
            do
            {
                apiReservations = GetAllReservations(date, page++, saleLocationName);
                allReservations.AddRange(apiReservations);
            } while (apiReservations.Any());

            // ShowInPos is tested first, so only reservations shown in the POS get a parse warning
            // logged. Sorting runs after conversion, on the combined start time.
            return allReservations
                .Where(r => r.ShowInPos && CanParseData(r))
                .Select(ToAvailableReservationDTO)
                .OrderBy(x => x.StartTime)
                .ToArray();
        }

        public void SetSeated(string reservationId)
        {
            // The reply body is not used. A failure reaches the caller as a DomainException from
            // SendRequest.
            HttpRequestMessage request = CreateHttpRequest("/reserv/sit_client", HttpMethod.Post, new { id_reserv = reservationId });
            SendRequest(request);
        }

        public void UndoSetSeated(string reservationId)
        {
            HttpRequestMessage request = CreateHttpRequest("/reserv/undo_sit", HttpMethod.Post, new { id_reserv = reservationId });
            SendRequest(request);
        }

        /// <summary>
        /// Walk-ins send empty item and payment arrays. Ticket.FrozenDate must have a value, or
        /// .Value throws. Total is the net amount formatted with the current culture's default
        /// ToString.
        /// </summary>
        public void SetTicket(string documentNumber, OnlineReservation reservation, IEnumerable<DocumentPayment> payments)
        {
            var ticket = new CoverManagerApiTicket
            {
                IdReserv = reservation.Code,
                Items = reservation.IsWalkIn ? [] : GetApiTicketItems(reservation.Ticket.Lines),
                Payments = reservation.IsWalkIn ? [] : GetApiTicketPayments(payments),
                PrintDate = reservation.Ticket.FrozenDate.Value.ToString("yyyy-MM-dd HH:mm:ss"),
                Status = "{PAID}",
                DocumentNumber = documentNumber,
                Total = reservation.Ticket.Amount.Net.ToString()
            };

            HttpRequestMessage request = CreateHttpRequest("/reserv/set_ticket", HttpMethod.Post, ticket);
            SendRequest(request);
        }

        /// <summary>
        /// Each line's name starts as sale format plus size/colour when Size.Id is above 0,
        /// otherwise the product name, and each add-in name is appended after a space. So "Wine
        /// 75cl/Red" with add-in "Ice" becomes "Wine 75cl/Red Ice". Unit price is total divided by
        /// quantity: quantity 2 and total 7.00 give amount "2.00" and unit price 3.50.
        /// </summary>
        private static CoverManagerApiTicketItem[] GetApiTicketItems(IEnumerable<TicketLine> lines)
        {
            return lines.Select(l => new CoverManagerApiTicketItem
            {
                ProductId = l.Product.SaleFormatId.ToString(),
                ProductName = l.Addins
                    .Select(a => a.SaleFormatName)
                    .Aggregate(
                        l.Product.Size.Id > 0 ? $"{l.Product.SaleFormatName} {l.Product.Size.Name}/{l.Product.Color.Name}" : l.Product.ProductName,
                        (acc, val) => $"{acc} {val}"),
                Amount = l.Quantity.ToString("F2"),
                UnitPrice = (l.TotalAmount / l.Quantity).ToCurrencyNoSymbolString(),
                TotalPrice = l.TotalAmount.ToCurrencyNoSymbolString()
            }).ToArray();
        }

        private static CoverManagerApiPayment[] GetApiTicketPayments(IEnumerable<DocumentPayment> payments)
        {
            return payments.Select(p => new CoverManagerApiPayment
            {
                Type = p.Method.Name,
                Amount = p.PaidAmount.ToCurrencyNoSymbolString()
            }).ToArray();
        }

        /// <summary>
        /// The key being checked goes in the URL, while the header still carries the configured
        /// key. Names are matched exactly and case-sensitively. A failed request throws instead of
        /// returning false.
        /// </summary>
        public bool ValidateCredentials(string restaurant, string apiKey)
        {
            var url = $"/restaurant/list/{apiKey}";
            HttpRequestMessage request = CreateHttpRequest(url, HttpMethod.Get);
            var response = SendRequest(request);
            var restaurants = JsonConvert.DeserializeObject<CoverManagerApiRestaurant[]>(response["restaurants"].ToString());
            return restaurants.Any(r => r.Restaurant == restaurant);
        }

        public void Cancel(string reservationId)
        {
            HttpRequestMessage request = CreateHttpRequest("/reserv/cancel_client", HttpMethod.Post, new { id_reserv = reservationId });
            SendRequest(request);
        }

        /// <summary>
        /// Sends the configured restaurant with the table, party size as text and hour. The new
        /// reservation id is read from the reply's id_reserv field.
        /// </summary>
        public Maybe<string> SetOcuppied(string locationName, int companions, string hour)
        {
            var ocupiedLocation = new CoverManagerOcuppiedLocation()
            {
                Restaurant = settings.CoverManagerRestaurant,
                LocationName = locationName,
                Companions = companions.ToString(),
                Hour = hour
            };

            HttpRequestMessage request = CreateHttpRequest("/reserv/walk_in", HttpMethod.Post, ocupiedLocation);
            var response = SendRequest(request);
            return ((string)response["id_reserv"]).ToMaybe();
        }

        public void MoveReservation(string reservationId, string locationName)
        {
            var bookedTable = new CoverManagerMovedReservation
            {
                IdReserv = reservationId,
                Tables = locationName,
            };

            HttpRequestMessage request = CreateHttpRequest("/reserv/update_table", HttpMethod.Post, bookedTable);
            SendRequest(request);
        }

        #region Private

        /// <summary>
        /// Date must be exactly yyyy-MM-dd and Time H:mm, so both "9:05" and "21:30" pass. On
        /// failure the whole reservation is logged as JSON.
        /// </summary>
        private bool CanParseData(CoverManagerApiReservation reservation)
        {
            bool canParse =
                DateTimeOffset.TryParseExact(reservation.Date, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out _)
                &&
                DateTimeOffset.TryParseExact(reservation.Time, "H:mm", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out _);

            if (!canParse)
            {
                log.WarnFormat("CoverManager: No se pueden parsear fechas de reserva: {0}", JsonConvert.SerializeObject(reservation));
            }

            return canParse;
        }

        /// <summary>
        /// The time is parsed on its own, and only its hour and minute are added to the date's
        /// midnight. Time "21:30" with Duration "90" gives a start of 21:30 and an end of 23:00.
        /// Duration must parse as a number in the current culture. Prepayments must be non-null
        /// here, because both prepayment helpers enumerate it directly.
        /// </summary>
        private static OnlineReservationInListDTO ToAvailableReservationDTO(CoverManagerApiReservation reservation)
        {
            var reservationDate = DateTimeOffset.ParseExact(reservation.Date, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            var reservationTime = DateTimeOffset.ParseExact(reservation.Time, "H:mm", CultureInfo.InvariantCulture);
            var startDate = reservationDate.Date.AddHours(reservationTime.Hour).AddMinutes(reservationTime.Minute);

            var prepaymentsNote = ToPrepaymentsNote(reservation.Prepayments);
            var externalPaysNote = ToExternalPaysNote(reservation.ExternalPays);

            var prepaymentQuantity = ToPrepaymentsQuantity(reservation.Prepayments) + ToExternalPaysQuantity(reservation.ExternalPays);

            // In Notes, the restaurant comment, client comment and prepayments note are always
            // joined by blank lines. The external pays block is added only when non-empty. Trim
            // removes the edge whitespace left by empty parts, but blank lines in the middle
            // remain.
            return new OnlineReservationInListDTO
            {
                ReservationCode = reservation.IdReserv,
                StartTime = startDate,
                EndTime = startDate.AddMinutes(
                    double.Parse(reservation.Duration)
                ),
                Customer = reservation.UserName,
                Location = reservation.Tables,
                Companions = reservation.For,
                Notes = $"{reservation.CommentaryRestaurant}\r\n\r\n{reservation.CommentaryClient}\r\n\r\n{prepaymentsNote}{(string.IsNullOrEmpty(externalPaysNote) ? string.Empty : "\r\n\r\n" + externalPaysNote)}".Trim(),
                PrepaymentAmount = prepaymentQuantity
            };
        }

        /// <summary>
        /// Only pays with Status true are counted. Amounts are in cents, so 2550 becomes 25.50. A
        /// missing array gives zero.
        /// </summary>
        private static decimal ToExternalPaysQuantity(IEnumerable<CoverManagerApiExternalPay> externalPays)
        {
            if (externalPays is null)
            {
                return decimal.Zero;
            }

            return externalPays
                .Where(p => p.Status)
                .Select(p => p.Amount / 100m)
                .Sum();
        }

        /// <summary>
        /// Counts only prepayments that are confirmed (status 4) and flagged for transfer to the
        /// POS. Each contributes total minus refund, both cents strings where empty means zero:
        /// total "5000" and refund "1000" add 40.00. Convert.ToDecimal uses the current culture.
        /// </summary>
        private static decimal ToPrepaymentsQuantity(IEnumerable<CoverManagerApiPrepayment> prepayments)
        {
            return prepayments
                .Where(p => Convert.ToInt32(p.Status) == PREPAYMENT_STATUS_CONFIRMED && Convert.ToString(p.TransferToPos) == PREPAYMENT_TRANSFER_TO_POS)
                .Select(p =>
                {
                    decimal total = string.IsNullOrEmpty(p.TotalAmount) ? decimal.Zero : Convert.ToDecimal(p.TotalAmount) / 100m;
                    decimal refund = string.IsNullOrEmpty(p.Refund) ? decimal.Zero : Convert.ToDecimal(p.Refund) / 100m;

                    return total - refund;
                })
                .Sum();
        }

        /// <summary>
        /// Lists every confirmed prepayment whatever its transfer flag, so the note can show
        /// prepayments that ToPrepaymentsQuantity leaves out. An empty list gives an empty string,
        /// but a non-empty list with none confirmed still returns the header line alone. Amounts
        /// use the current culture's currency format.
        /// </summary>
        private static string ToPrepaymentsNote(IEnumerable<CoverManagerApiPrepayment> prepayments)
        {
            if (!prepayments.Any())
            {
                return string.Empty;
            }

            var confirmedPrepayments = prepayments.Where(p => Convert.ToInt32(p.Status) == PREPAYMENT_STATUS_CONFIRMED);
            var prepaymentsText = string.Join("\r\n", confirmedPrepayments.Select(p =>
            {
                decimal total = string.IsNullOrEmpty(p.TotalAmount) ? decimal.Zero : Convert.ToDecimal(p.TotalAmount) / 100m;
                decimal refund = string.IsNullOrEmpty(p.Refund) ? decimal.Zero : Convert.ToDecimal(p.Refund) / 100m;
                decimal effectiveAmount = total - refund;

                return $"- {p.Quantity}x{p.ProductName}. Total: {total:c}. Pagado: {effectiveAmount:c}";
            }));

            return $"Pagos previos:\r\n{prepaymentsText}";
        }

        /// <summary>
        /// Returns empty when the array is null or no pay has Status true, so the caller adds no
        /// separator.
        /// </summary>
        private static string ToExternalPaysNote(IEnumerable<CoverManagerApiExternalPay> externalPays)
        {
            if (externalPays is null)
            {
                return string.Empty;
            }

            var paidExternalPays = externalPays.Where(p => p.Status).ToArray();

            if (!paidExternalPays.Any())
            {
                return string.Empty;
            }

            var prepaymentsText = string.Join("\r\n", paidExternalPays.Select(p => $"- {p.Amount / 100m:c}"));

            return $"Pagos externos:\r\n{prepaymentsText}";
        }

        /// <summary>
        /// The reservation array is read from the reply's "reservs" property.
        /// </summary>
        private CoverManagerApiReservation[] GetAllReservations(DateTime date, int page, string idTable)
        {
            var url = GetApiUrl(date, page, idTable);
            HttpRequestMessage request = CreateHttpRequest(url, HttpMethod.Get);

            var response = SendRequest(request);

            return JsonConvert.DeserializeObject<CoverManagerApiReservation[]>(response["reservs"].ToString());
        }

        private string GetApiUrl(DateTime date, int page, string idTable)
        {
            // The same date fills both ends of the range, so a single day is requested. The API
            // key is placed in the path as well as in the header.
            var url = "/restaurant/get_reservs/{0}/{1}/{2:yyyy-MM-dd}/{2:yyyy-MM-dd}/{3}".F(settings.CoverManagerApiKey, settings.CoverManagerRestaurant, date, page);

            if (!string.IsNullOrEmpty(idTable))
            {
                url += "/{0}".F(idTable);
            }

            return url;
        }

        /// <summary>
        /// A JSON body is attached even with no content (an empty string) and even for GET. Only
        /// the first three segments of the path are logged: "/restaurant/get_reservs/KEY/..."
        /// splits into "", "restaurant", "get_reservs" and logs "/restaurant/get_reservs", so keys
        /// in the path stay out of the log, though the body is logged in full.
        /// </summary>
        private HttpRequestMessage CreateHttpRequest(string url, HttpMethod method, object content = null)
        {
            var request = new HttpRequestMessage(method, settings.CoverManagerBaseUrl + url)
            {
                Headers = { { "ApiKey", settings.CoverManagerApiKey } }
            };

            var body = content != null ? JsonConvert.SerializeObject(content) : "";
            request.Content = new StringContent(body, Encoding.UTF8, "application/json");

            var endpoint = string.Join("/", (url ?? string.Empty).Split('/').Take(3));
            log.DebugFormat("Enviando petición a {0}. Body: {1}", endpoint, body);

            return request;
        }

        /// <summary>
        /// Sends synchronously and reads the body before EnsureSuccessStatusCode, so error replies
        /// can still be logged and quoted. An HTTP failure becomes a DomainException carrying the
        /// body, which is empty if nothing was read. A "resp" of "0", a JSON error or any other
        /// exception is caught by the second handler and rethrown as a DomainException with its
        /// message.
        /// </summary>
        private JObject SendRequest(HttpRequestMessage request)
        {
            var content = "";
            try
            {
                using HttpResponseMessage response = httpClient.Send(request);
                using (Stream respStream = response.Content.ReadAsStream())
                using (var reader = new StreamReader(respStream, true))
                {
                    content = reader.ReadToEnd();
                }

                log.DebugFormat("Recibida respuesta desde CoverManager. StatusCode: {0}\r\n{1}", response.StatusCode, content);

                response.EnsureSuccessStatusCode();

                var parsedResponse = JsonConvert.DeserializeObject<JObject>(content);

                if ((string)parsedResponse["resp"] == "0")
                {
                    throw new InvalidOperationException("Error al enviar petición a CoverManager: {0}".F(content));
                }

                return parsedResponse;
            }
            catch (HttpRequestException ex)
            {
                log.Warn($"Imposible acceder a CoverManager. Error HTTP {ex.Message}: {content}", ex);
                throw new DomainException("No ha sido posible procesar la petición a CoverManager: {0}".F(content));
            }
            catch (Exception ex)
            {
                log.Warn("Error al realizar petición a CoverManager", ex);
                throw new DomainException("No ha sido posible procesar la petición a CoverManager: {0}".F(ex.Message));
            }
        }

        #endregion

        #region private Classes

        /// <summary>
        /// Maps a reservation in the get_reservs reply. tpv_list decides ShowInPos, and Date, Time
        /// and Duration stay as text until validated and parsed.
        /// </summary>
        class CoverManagerApiReservation
        {
            [JsonProperty("id_reserv")]
            public string IdReserv { get; set; }
            [JsonProperty("user_name")]
            public string UserName { get; set; }
            [JsonProperty("date")]
            public string Date { get; set; }
            [JsonProperty("time")]
            public string Time { get; set; }
            [JsonProperty("for")]
            public int For { get; set; }
            [JsonProperty("commentary_restaurant")]
            public string CommentaryRestaurant { get; set; }
            [JsonProperty("commentary_client")]
            public string CommentaryClient { get; set; }
            [JsonProperty("tables")]
            public string Tables { get; set; }
            [JsonProperty("status")]
            public string Status { get; set; }
            [JsonProperty("tpv_list")]
            public bool ShowInPos { get; set; }
            [JsonProperty("duration")]
            public string Duration { get; set; }
            [JsonProperty("pays")]
            public CoverManagerApiPrepayment[] Prepayments { get; set; }
            [JsonProperty("external_pays")]
            public CoverManagerApiExternalPay[] ExternalPays { get; set; }
        }

        /// <summary>
        /// Every field is text. Status holds a number, transfer_to_pos holds "1" to transfer, and
        /// total_amount and refund are cents.
        /// </summary>
        class CoverManagerApiPrepayment
        {
            [JsonProperty("type")]
            public string Type { get; set; }
            [JsonProperty("status")]
            public string Status { get; set; }
            [JsonProperty("product_name")]
            public string ProductName { get; set; }
            [JsonProperty("people")]
            public string People { get; set; }
            [JsonProperty("quantity")]
            public string Quantity { get; set; }
            [JsonProperty("unit_amount")]
            public string UnitAmount { get; set; }
            [JsonProperty("extra_amount")]
            public string ExtraAmount { get; set; }
            [JsonProperty("total_amount")]
            public string TotalAmount { get; set; }
            [JsonProperty("pay")]
            public string Pay { get; set; }
            [JsonProperty("date_cancel")]
            public string DateCancel { get; set; }
            [JsonProperty("date_pay")]
            public string DatePay { get; set; }
            [JsonProperty("refund")]
            public string Refund { get; set; }
            [JsonProperty("refund_date")]
            public string RefundDate { get; set; }
            [JsonProperty("description")]
            public string Description { get; set; }
            [JsonProperty("code")]
            public string Code { get; set; }
            [JsonProperty("transfer_to_pos")]
            public string TransferToPos { get; set; }
        }

        /// <summary>
        /// Amount is in cents and Status marks a pay as done, as read by the external pay helpers.
        /// </summary>
        class CoverManagerApiExternalPay
        {
            [JsonProperty("status")]
            public bool Status { get; set; }
            [JsonProperty("amount")]
            public decimal Amount { get; set; }
        }

        /// <summary>
        /// The payload posted to set_ticket. Items and payments are empty arrays for walk-ins.
        /// </summary>
        class CoverManagerApiTicket
        {
            [JsonProperty("id_reserv")]
            public string IdReserv { get; set; }
            [JsonProperty("items")]
            public CoverManagerApiTicketItem[] Items { get; set; }
            [JsonProperty("payments")]
            public CoverManagerApiPayment[] Payments { get; set; }
            [JsonProperty("printDate")]
            public string PrintDate { get; set; }
            [JsonProperty("status")]
            public string Status { get; set; }
            [JsonProperty("total")]
            public string Total { get; set; }
            [JsonProperty("documentNumber")]
            public string DocumentNumber { get; set; }
        }

        class CoverManagerApiTicketItem
        {
            [JsonProperty("id_product")]
            public string ProductId { get; set; }
            [JsonProperty("productName")]
            public string ProductName { get; set; }
            [JsonProperty("amount")]
            public string Amount { get; set; }
            [JsonProperty("unitPrice")]
            public string UnitPrice { get; set; }
            [JsonProperty("totalPrice")]
            public string TotalPrice { get; set; }
        }

        class CoverManagerApiPayment
        {
            [JsonProperty("type")]
            public string Type { get; set; }
            [JsonProperty("amount")]
            public string Amount { get; set; }
        }

        public class CoverManagerApiRestaurant
        {
            [JsonProperty("restaurant")]
            public string Restaurant { get; set; }
        }

        /// <summary>
        /// The JSON names differ from the property names: Companions is sent as "people" and
        /// LocationName as "id_table".
        /// </summary>
        public class CoverManagerOcuppiedLocation
        {
            [JsonProperty("restaurant")]
            public string Restaurant { get; set; }
            [JsonProperty("hour")]
            public string Hour { get; set; }
            [JsonProperty("people")]
            public string Companions { get; set; }
            [JsonProperty("id_table")]
            public string LocationName { get; set; }
        }

        /// <summary>
        /// Body for update_table, where the new location name is sent in "tables".
        /// </summary>
        public class CoverManagerMovedReservation
        {
            [JsonProperty("id_reserv")]
            public string IdReserv { get; set; }
            [JsonProperty("tables")]
            public string Tables { get; set; }
        }
        #endregion
    }
}
