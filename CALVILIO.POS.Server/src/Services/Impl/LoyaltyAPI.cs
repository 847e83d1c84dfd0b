/*
 * Talks to an external loyalty program over HTTP: GetMember fetches a member and their rewards by
 * ID, and Submit posts an invoice and reads back an accepted or rejected status. Both methods
 * build a request against a URL from the server settings and add a JSON Accept header and the
 * application version. They send it synchronously through one shared HttpClient, read the body as
 * text, and only then check the status code. Member JSON is deserialized into the private
 * LoyaltyProgramMember and LoyaltyProgramReward shapes and mapped to DTOs by ToProgramMemberDTO
 * and ToRewardDTO. Failures leave as a DomainException with a message, and elapsed time goes to
 * telemetry once the HTTP status is successful.
 */
namespace CALVILIO.POS.Server.Services.Impl;

using System.Net.Http;
using System.Net.Http.Headers;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Loyalty;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.IntegrationServices.Impl;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CALVILIO.POS.Server.Extensions;

public class LoyaltyAPI : ILoyaltyAPI
{
    /// <summary>
    /// Ten seconds, used as the timeout of the HttpClient that sends both requests.
    /// </summary>
    private const int REQUEST_TIMEOUT_MS = 10000;
    /// <summary>
    /// Token in the configured member URL that GetMember replaces with the URL-encoded member ID.
    /// </summary>
    private const string MEMBER_ID_TEMPLATE_PLACEHOLDER = "{member_id}";

    /// <summary>
    /// Field names and status values read from the JSON object that Submit receives; the status
    /// values are compared case-insensitively.
    /// </summary>
    private const string SUBMIT_RESULT_STATUS_FIELD = "Status";
    private const string SUBMIT_RESULT_STATUS_ACCEPTED = "accepted";
    private const string SUBMIT_RESULT_STATUS_REJECTED = "rejected";
    private const string SUBMIT_RESULT_PRINTERTEXT_FIELD = "PrinterText";
    private const string SUBMIT_RESULT_REJECTREASON_FIELD = "RejectReason";

    private readonly ServerSettings settings;
    private readonly ISystemEnvironment environment;
    private readonly ITelemetry telemetry;

    /// <summary>
    /// Created once per LoyaltyAPI instance and shared by GetMember and Submit, so the timeout
    /// holds for both.
    /// </summary>
    private readonly HttpClient httpClient = HttpClientFactory.Create(x => x.Timeout = TimeSpan.FromMilliseconds(REQUEST_TIMEOUT_MS));

    /// <summary>
    /// Settings are loaded once here and kept in a field; both URLs are read from that stored
    /// object on each call.
    /// </summary>
    public LoyaltyAPI(IObjectPersister<ServerSettings> settingsPersister, ISystemEnvironment environment, ITelemetry telemetry)
    {
        this.environment = environment;
        this.telemetry = telemetry;
        settings = settingsPersister.Load();
    }

    public LoyaltyProgramMemberDTO GetMember(string memberId)
    {
        Check.Require(!string.IsNullOrEmpty(memberId), "El ID de miembro no puede ser nulo o vacío.");
        try
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            // Example: with a template ending in /members/{member_id} and the ID "A B", the URL
            // ends in /members/A+B, because UrlEncode turns spaces into plus signs.
            string url = settings.LoyaltyProgramMemberUrl.Replace(MEMBER_ID_TEMPLATE_PLACEHOLDER, System.Web.HttpUtility.UrlEncode(memberId));
            using (var request = new HttpRequestMessage(HttpMethod.Get, url))
            {
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                request.Headers.TryAddWithoutValidation("Agora-Version", environment.ApplicationVersion);
                // Send is synchronous and blocks the calling thread until the response arrives or
                // the timeout expires.
                using (var response = httpClient.Send(request))
                {
                    string content;
                    using (var stream = response.Content.ReadAsStream())
                    {
                        using (var reader = new StreamReader(stream, detectEncodingFromByteOrderMarks: true))
                        {
                            content = reader.ReadToEnd();
                        }
                    }

                    // Throws HttpRequestException carrying the status code for a non-success
                    // response, which the catch block below inspects.
                    response.EnsureSuccessStatusCode();
                    // A response without a Rewards array makes the mapping throw, and an unknown
                    // reward type fails in ToRewardDTO; both end up as connection errors below.
                    var programMemberDTO = ToProgramMemberDTO(JsonConvert.DeserializeObject<LoyaltyProgramMember>(content));
                    telemetry.LoyaltyMemberFound(url, watch.ElapsedMilliseconds);
                    return programMemberDTO;
                }
            }
        }
        catch (Exception e)
        {
            // Only a not-found status becomes the member-not-found message; every other failure,
            // including timeouts, unreadable JSON and other statuses, is reported as a connection
            // problem with the original message and exception attached.
            if (e is HttpRequestException httpEx && httpEx.StatusCode() == System.Net.HttpStatusCode.NotFound)
            {
                throw new DomainException(Localize.Text(Msg.MSG_CANNOT_FIND_LOYALTY_PROGRAM_MEMBER));
            }

            throw new DomainException(Localize.Text(Msg.MSG_CANNOT_CONNECT_TO_LOYALTY_PROGRAM_SYSTEM, e.Message), e);
        }
    }

    public LoyaltyInvoiceSubmitResult Submit(Invoice invoice)
    {
        try
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            string url = this.settings.LoyaltyProgramSubmitUrl;
            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                // The invoice's model is serialized to indented JSON and sent as UTF-8 with an
                // application/json content type.
                request.Content = new StringContent(JObjectSerializer.Serialize(invoice.ToModel()).ToString(Newtonsoft.Json.Formatting.Indented), System.Text.Encoding.UTF8, "application/json");
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                request.Headers.TryAddWithoutValidation("Agora-Version", environment.ApplicationVersion);
                using (var response = httpClient.Send(request))
                {
                    string content;
                    using (var stream = response.Content.ReadAsStream())
                    {
                        using (var reader = new StreamReader(stream, detectEncodingFromByteOrderMarks: true))
                        {
                            content = reader.ReadToEnd();
                        }
                    }

                    response.EnsureSuccessStatusCode();
                    var submitResult = JsonConvert.DeserializeObject<JObject>(content);
                    string status = (string)submitResult[SUBMIT_RESULT_STATUS_FIELD];
                    // Telemetry is recorded before the status is judged, so rejected and unknown
                    // statuses are recorded too.
                    this.telemetry.LoyaltyInvoiceSubmitted(url, status, watch.ElapsedMilliseconds);
                    // A missing Status field reads as null, matches neither value and ends in the
                    // unknown-status exception.
                    if (string.Equals(status, SUBMIT_RESULT_STATUS_REJECTED, System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The server's reject reason becomes the exception message as it is,
                        // without localization.
                        throw new DomainException((string)submitResult[SUBMIT_RESULT_REJECTREASON_FIELD]);
                    }
                    else if (string.Equals(status, SUBMIT_RESULT_STATUS_ACCEPTED, System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        return new LoyaltyInvoiceSubmitResult
                        {
                            PrinterText = (string)submitResult[SUBMIT_RESULT_PRINTERTEXT_FIELD],
                        };
                    }
                    else
                    {
                        throw new DomainException("Estado desconocido: {0}".F(status));
                    }
                }
            }
        }
        catch (DomainException)
        {
            // Rethrown unchanged so rejection and unknown-status messages keep their own text
            // instead of being wrapped as connection errors by the clauses below.
            throw;
        }
        catch (HttpRequestException httpEx)
        {
            // HTTP failures put the status code and the exception message into the detail text of
            // the connection-error message.
            throw new DomainException(Localize.Text(Msg.MSG_CANNOT_CONNECT_TO_LOYALTY_PROGRAM_SYSTEM, $"Http ({httpEx.StatusCode()}). {httpEx.Message}"), httpEx);
        }
        catch (Exception e)
        {
            throw new DomainException(Localize.Text(Msg.MSG_CANNOT_CONNECT_TO_LOYALTY_PROGRAM_SYSTEM, e.Message), e);
        }
    }

    /// <summary>
    /// Copies the member fields and maps each reward through ToRewardDTO into an array, keeping the
    /// order of the response.
    /// </summary>
    private LoyaltyProgramMemberDTO ToProgramMemberDTO(LoyaltyProgramMember source)
    {
        return new LoyaltyProgramMemberDTO
        {
            MemberId = source.MemberId,
            DisplayText = source.DisplayText,
            Rewards = source.Rewards.Select(this.ToRewardDTO).ToArray()
        };
    }

    private RewardDTO ToRewardDTO(LoyaltyProgramReward source)
    {
        // Enum.Parse is case-sensitive here, so the Type string must match a RewardType member
        // name exactly or be a numeric value; anything else, or null, throws.
        var rewardType = (RewardType)Enum.Parse(typeof(RewardType), source.Type);
        return new RewardDTO
        {
            RewardId = source.Id,
            Name = source.Name,
            Description = source.Description,
            Type = rewardType,
            Value = source.Value,
            Code = source.Code,
        };
    }

    /// <summary>
    /// Deserialization target for the member response; JsonProperty lets Newtonsoft.Json bind these
    /// properties by name.
    /// </summary>
    private class LoyaltyProgramMember
    {
        [JsonProperty]
        public string MemberId { get; set; }

        [JsonProperty]
        public string DisplayText { get; set; }

        [JsonProperty]
        public LoyaltyProgramReward[] Rewards { get; set; }
    }

    private class LoyaltyProgramReward
    {
        [JsonProperty]
        public string Id { get; set; }

        [JsonProperty]
        public string Name { get; set; }

        [JsonProperty]
        public string Description { get; set; }

        [JsonProperty]
        public string Type { get; set; }

        /// <summary>
        /// Nullable, so an explicit null value in the JSON deserializes without error.
        /// </summary>
        [JsonProperty]
        public decimal? Value { get; set; }

        [JsonProperty]
        public string Code { get; set; }
    }
}
