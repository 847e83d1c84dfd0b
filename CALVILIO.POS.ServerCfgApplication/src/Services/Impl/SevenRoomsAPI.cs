using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using log4net;
using Newtonsoft.Json.Linq;

namespace CALVILIO.POS.Infrastructure.OnlineReservations.Impl
{
    /// <summary>
    /// Client for the SevenRooms reservation service, used to check the credentials entered in
    /// the module settings before they are saved. The base URL is read from the settings.
    /// </summary>
    public class SevenRoomsAPI
    {
        private readonly IObjectPersister<ServerSettings> settingsStore;
        private readonly ILog log;
        private readonly HttpClient httpClient = HttpClientFactory.Create();

        public SevenRoomsAPI(IObjectPersister<ServerSettings> settingsStore, ILog log)
        {
            this.settingsStore = settingsStore;
            this.log = log;
        }

        /// <summary>
        /// Signs in with the client id and secret and then reads the venue with the obtained
        /// token. False when the service refuses either step; network errors propagate.
        /// </summary>
        public bool ValidateCredentials(string clientId, string clientSecret, string venueId)
        {
            var baseUrl = settingsStore.Load().SevenRoomsBaseUrl.TrimEnd('/');

            var authRequest = new HttpRequestMessage(HttpMethod.Post, baseUrl + "/auth")
            {
                Content = new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "client_id", clientId },
                    { "client_secret", clientSecret }
                })
            };
            string token;
            using (var authResponse = httpClient.Send(authRequest))
            {
                if (!authResponse.IsSuccessStatusCode)
                {
                    log.WarnFormat("SevenRooms rechaza las credenciales del cliente {0}: {1}", clientId, authResponse.StatusCode);
                    return false;
                }

                var body = new StreamReader(authResponse.Content.ReadAsStream()).ReadToEnd();
                token = (string)JObject.Parse(body).SelectToken("data.token");
            }

            if (string.IsNullOrEmpty(token))
            {
                return false;
            }

            var venueRequest = new HttpRequestMessage(HttpMethod.Get, baseUrl + "/venues/" + venueId);
            venueRequest.Headers.TryAddWithoutValidation("Authorization", token);
            venueRequest.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            using (var venueResponse = httpClient.Send(venueRequest))
            {
                return venueResponse.IsSuccessStatusCode;
            }
        }
    }
}
