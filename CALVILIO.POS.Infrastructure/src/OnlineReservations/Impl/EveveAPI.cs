/*
 * Calls the remote reservation service over HTTP with JSON bodies and a bearer token, implementing
 * IOnlineReservationsAPI. Every request takes the same path: a public method builds a path,
 * CreateHttpRequest prefixes the configured base URL and fetches a fresh token through a separate
 * password-grant POST, and SendRequest sends it synchronously on the shared HttpClient, reads and
 * logs the body, checks the status and deserializes. Any failure inside SendRequest reaches
 * callers as a DomainException. GetAvailableReservations lists a day's reservations in the shown
 * stages, and SetTicket posts a closed ticket's amounts and lines to a reservation.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.OnlineReservations.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.OnlineReservations;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Http;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;



namespace CALVILIO.POS.Infrastructure.OnlineReservations.Impl
{
    public partial class EveveAPI : IOnlineReservationsAPI
    {
        /// <summary>
        /// Static, so all instances share one client and its connections; each request carries its
        /// own headers, so nothing per-request is set on the client.
        /// </summary>
        private static readonly HttpClient httpClient = HttpClientFactory.Create();

        /// <summary>
        /// Loaded once in the constructor; later changes to the stored settings are not seen by
        /// this instance.
        /// </summary>
        private readonly ServerSettings settings;

        private readonly log4net.ILog log;

        /// <summary>
        /// Stage names, matched exactly and case-sensitively by GetStatusesToShow.
        /// </summary>
        public readonly string[] StatusesToShow = new string[]{"Due", "Overdue"};


        #region Constructors

        public EveveAPI(System.IObjectPersister<ServerSettings> settingsStore, log4net.ILog log)
        {
            this.log = log;
            this.settings = settingsStore.Load();
        }

        #endregion Constructors



        #region IOnlineReservationsAPI Members


        public OnlineReservationInListDTO[] GetAvailableReservations(DateTime date, string saleLocationName)
        {
            string url = this.GetBooksUrl(new Dictionary<string, string>() {{ "date", date.ToString("yyyy-MM-dd") }});
            HttpRequestMessage request = this.CreateHttpRequest(url, HttpMethod.Get);
            // The response is a JSON object keyed by reservation uid and only the values are kept.
            // Together with the status lookup, and the token request that precedes each call, one
            // listing makes four HTTP requests.
            EveveAPI.EveveApiReservation[] reservations = this.SendRequest<Dictionary<int, EveveAPI.EveveApiReservation>>(request).Values.ToArray();
            EveveAPI.EveveApiStatus[] statuses = this.GetStatusesToShow();
            // The table and 30-minute time filters apply only when a location name is given; when
            // it is null or empty, every reservation of the date goes on to the status filter.
            if (!string.IsNullOrEmpty(saleLocationName))
            {
                reservations = reservations.Where((EveveAPI.EveveApiReservation reservation) => IsForTable(saleLocationName, reservation) && IsCurrent(reservation)).ToArray();
            }

            // Keeps reservations whose Status equals the Uid of a shown status, maps them to DTOs
            // and sorts by StartTime, which carries today's date plus the HH:mm time.
            return (from x in reservations.Where(delegate (EveveAPI.EveveApiReservation x)
            {
                return statuses.Select((EveveAPI.EveveApiStatus s) => s.Uid).Contains(x.Status);
            }).Select(new Func<EveveAPI.EveveApiReservation, OnlineReservationInListDTO>(ToAvailableReservationDTO))
                    orderby x.StartTime
                    select x).ToArray();
        }



        public void SetSeated(string reservationId)
        {
        }



        public void UndoSetSeated(string reservationId)
        {

        }



        public void Cancel(string reservationId)
        {

        }



        public void SetTicket(string documentNumber, OnlineReservation reservation, IEnumerable<DocumentPayment> payments)
        {
            string path = this.GetTicketUrl(reservation.Code);
            // Uid is reservation.Code converted to int, so a non-numeric code throws before any
            // request is sent; amounts go as hundredths, e.g. net 23.45 and discount 2.00 become
            // 2345 and 200.
            EveveApiTicket eveveApiTicket = new EveveApiTicket()
            {
                Uid = Convert.ToInt32(reservation.Code),
                Spend = reservation.Ticket.Amount.Net * 100,
                Discount = EveveAPI.GetReservationDiscount(reservation) * 100,
                Items = GetReservationItems(reservation).ToArray()
            };
            HttpRequestMessage request = this.CreateHttpRequest(path, HttpMethod.Post, eveveApiTicket);
            // Only the success status matters here; the response body is deserialized into object
            // and dropped.
            this.SendRequest(request);
        }





        public Maybe<string> SetOcuppied(string locationName, int companions, string hour)
        {

            return Maybe<string>.Empty;
        }

        public void MoveReservation(string reservationId, string locationName)
        {

        }


        public bool ValidateCredentials(string clientId, string clientSecret, string provisionKey, string user)
        {
            // A failure in the token request throws DomainException instead of returning false;
            // false only comes back when the returned token is null or empty.
            return !string.IsNullOrEmpty(this.GetAuthToken(clientId, clientSecret, provisionKey, user));
        }
        #endregion



        #region Private Methods

        /// <summary>
        /// ParseExact with only a time gives today's date at that time, so a reservation passes
        /// when it lies within 30 minutes either side of now, bounds included: at 20:10 it keeps
        /// 19:40 through 20:40. The window does not wrap past midnight, because the parsed value is
        /// always dated today.
        /// </summary>
        private static bool IsCurrent(EveveAPI.EveveApiReservation reservation)
        {
            DateTime now = CALVILIO.Common.System.SystemTime.Now();
            DateTime value = DateTime.ParseExact(reservation.Time, "HH:mm", CultureInfo.InvariantCulture);
            return now.AddMinutes(-30.0) <= value && value <= now.AddMinutes(30.0);
        }

        private static bool IsForTable(string saleLocationName, EveveAPI.EveveApiReservation reservation)
        {
            return reservation.On == saleLocationName;
        }

        /// <summary>
        /// For each ticket line: opener POS id, quantity, and a text that starts with the sale
        /// format name, adds " size/colour" when Size.Id is above zero, then appends each add-in's
        /// sale format name after a space, e.g. "Shirt M/Red Extra". With no add-ins the text is
        /// just that seed.
        /// </summary>
        private static IEnumerable<object[]> GetReservationItems(OnlineReservation reservation)
        {
            return from l in reservation.Ticket.Lines
                select new object[]
                {
                    reservation.Ticket.OpenerPos.Id,
                    l.Quantity,
                    l.Addins.Select((Domain.Ordering.SoldProduct a) => a.SaleFormatName)
                        .Aggregate((l.Product.Size.Id > 0) ? $"{l.Product.SaleFormatName} {l.Product.Size.Name}/{l.Product.Color.Name}" : l.Product.SaleFormatName,
                            (string acc, string val) => acc + " " + val)
                };
        }

        /// <summary>
        /// Sums per-line cash and percentage discounts plus the ticket-level ones, all in currency;
        /// SetTicket scales the result by 100.
        /// </summary>
        private static decimal GetReservationDiscount(OnlineReservation reservation)
        {
            return reservation.Ticket.Lines.Sum((Domain.Ordering.TicketLine l) => l.CashDiscount + l.DiscountPercentageInCash) + reservation.Ticket.CashDiscount + reservation.Ticket.DiscountPercentageInCash;
        }

        private string GetAuthToken()
        {
            return GetAuthToken(this.settings.EveveClientId, this.settings.EveveClientSecret, this.settings.EveveProvisionKey, this.settings.EveveUser);
        }

        /// <summary>
        /// Posts a JSON password grant with write scope, with the Host header taken from the base
        /// URL. The response is not logged, so the token does not reach the debug log; a missing
        /// access_token gives null.
        /// </summary>
        private string GetAuthToken(string clientId, string clientSecret, string provisionKey, string user)
        {
            string requestUri = this.settings.EveveBaseUrl + "/oauth2/token";
            HttpRequestMessage httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, requestUri);
            httpRequestMessage.Headers.Host = new Uri(this.settings.EveveBaseUrl).Host;

            var p = new
            {
                client_id = clientId,
                client_secret = clientSecret,
                provision_key = provisionKey,
                username = user,
                grant_type = "password",
                scope = "write"
            };
            httpRequestMessage.Content = new StringContent(JsonConvert.SerializeObject(p), Encoding.UTF8, "application/json");
            EveveAPI.EveveApiTokenInfo eveveApiTokenInfo = this.SendRequest<EveveAPI.EveveApiTokenInfo>(httpRequestMessage, false);
            return eveveApiTokenInfo.AccessToken;
        }

        /// <summary>
        /// Fetches the restaurant record and keeps statuses whose Stage is in StatusesToShow; an
        /// empty result makes GetAvailableReservations return nothing.
        /// </summary>
        private EveveAPI.EveveApiStatus[] GetStatusesToShow()
        {
            string path = "/restaurants/{0}".F(this.settings.EveveLocalId);
            HttpRequestMessage request = this.CreateHttpRequest(path, HttpMethod.Get, null);
            return this.SendRequest<EveveAPI.EveveApiInfo>(request).Status.Values.Where((EveveAPI.EveveApiStatus x) => this.StatusesToShow.Contains(x.Stage)).ToArray();
        }

        /// <summary>
        /// Even GET requests get a body: with no content it is an empty string typed as JSON. The
        /// serialized body is logged at debug level before the request is returned.
        /// </summary>
        private HttpRequestMessage CreateHttpRequest(string path, HttpMethod method, object content = null)
        {
            string requestUri = this.settings.EveveBaseUrl + path;
            string authToken = this.GetAuthToken();
            HttpRequestMessage httpRequestMessage = new HttpRequestMessage(method, requestUri)
            {
                Headers = 
                {
                    Authorization = new AuthenticationHeaderValue("Bearer", authToken),
                    Host = new Uri(this.settings.EveveBaseUrl).Host
                }
            };
            string text = (content != null) ? JsonConvert.SerializeObject(content) : "";
            httpRequestMessage.Content = new StringContent(text, Encoding.UTF8, "application/json");
            this.log.DebugFormat("Enviando petición a {0}. Body: {1}", requestUri, text);
            return httpRequestMessage;
        }

        /// <summary>
        /// The body is read before EnsureSuccessStatusCode, so an error status still leaves its
        /// text for the log and the exception message. HttpRequestException, whether from a failed
        /// send or a non-success status, and any other exception, including JSON errors, are logged
        /// and rethrown as DomainException.
        /// </summary>
        private T SendRequest<T>(HttpRequestMessage request, bool logResponse = true)
        {
            string text = "";
            T result;
            try
            {
                using (HttpResponseMessage httpResponseMessage = EveveAPI.httpClient.Send(request))
                {
                    using (Stream stream = httpResponseMessage.Content.ReadAsStream())
                    {
                        using (StreamReader streamReader = new StreamReader(stream, true))
                        {
                            text = streamReader.ReadToEnd();
                        }
                    }
                    if (logResponse)
                    {
                        log.DebugFormat("Recibida respuesta {0}", text);
                    }
                    httpResponseMessage.EnsureSuccessStatusCode();
                    result = JsonConvert.DeserializeObject<T>(text);
                }
            }
            catch (HttpRequestException ex)
            {
                this.log.Warn($"Imposible acceder a Eveve. Error HTTP {ex.Message}): {text}");
                throw new DomainException("No ha sido posible procesar la petición a Eveve. Error HTTP: " + ex.Message + ". " + text);
            }
            catch (Exception ex2)
            {
                this.log.Warn("Imposible acceder a Eveve. Intentando obtener detalles del error", ex2);
                throw new DomainException("No ha sido posible procesar la petición a Eveve: " + ex2.Message);
            }
            return result;
        }

        /// <summary>
        /// Used where only success matters; deserializing into object keeps the status check and
        /// error wrapping.
        /// </summary>
        private void SendRequest(HttpRequestMessage request)
        {
            this.SendRequest<object>(request);
        }

        /// <summary>
        /// Keys and values are trimmed and joined as key=value pairs with &amp;, so a single date
        /// entry gives /restaurants/{id}/books?date=...; null or empty params leave the path with
        /// no query.
        /// </summary>
        private string GetBooksUrl(IDictionary<string, string> urlParams = null)
        {
            string text = "/restaurants/{0}/books".F(this.settings.EveveLocalId);
            if (urlParams != null && urlParams.Count > 0)
            {
                text += "?";
                IEnumerable<string> collection = from p in urlParams
                    select string.Format("{0}={1}", p.Key.Trim(), p.Value.Trim());
                text += string.Join("&", collection);
            }
            return text;
        }

        private string GetTicketUrl(string bookId)
        {
            return "/restaurants/{0}/books/{1}/pos/agora/orders".F(this.settings.EveveLocalId, bookId);
        }

        /// <summary>
        /// EndTime is always one hour after StartTime. The two note fields are joined by a blank
        /// line and trimmed, so when one is empty no stray line breaks remain.
        /// </summary>
        private static OnlineReservationInListDTO ToAvailableReservationDTO(EveveAPI.EveveApiReservation reservation)
        {
            OnlineReservationInListDTO result = new OnlineReservationInListDTO();
            result.ReservationCode = reservation.Uid.ToString();
            result.StartTime = DateTime.ParseExact(reservation.Time, "HH:mm", CultureInfo.InvariantCulture);
            result.EndTime = DateTime.ParseExact(reservation.Time, "HH:mm", CultureInfo.InvariantCulture).AddHours(1.0);
            result.Customer = "{0} {1}".F(reservation.FirstName, reservation.LastName);
            result.Location = reservation.On;
            result.Companions = reservation.Covers;
            result.Notes = (reservation.Notes + "\r\n\r\n" + reservation.GuestNotes).Trim();
            return result;
        }


        #endregion Private Methods
    }
}
