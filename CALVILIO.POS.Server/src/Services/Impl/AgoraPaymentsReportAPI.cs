/*
 * Builds reports from the Adyen side of Ágora Payments by POSTing JSON requests to URLs taken from
 * server settings and deserializing the typed responses. Each public query first assembles a
 * SenderConfig from the selected POS groups: pinpad devices come from the XML card-processor
 * settings of enabled AgoraPay terminals, and the e-commerce account comes from the first group
 * with Adyen smart-menu settings. Building the sender fails when there is neither a merchant nor a
 * device, or when the sources mix live and test environments. A bad-request reply with a body is
 * turned into an InvalidOperationException carrying the service's error text.
 */
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net;
using System.Net.Http.Headers;
using System.Xml.Linq;
using IO = System.IO;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.CardProcessor.Adyen;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Http;
using System.Net.Http;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.Services.Impl;

public class AgoraPaymentsReportAPI(
    IPosRepository posRepository,
    IPosGroupRepository posGroupRepository,
    IObjectPersister<ServerSettings> settingsStore
) : IAgoraPaymentsReportAPI
{
    #region DTOs

    public class TransactionResponse
    {
        public AgoraPaymentsTransactionFromAdyen Transaction { get; set; }
    }

    public class TransactionsResponse
    {
        public AgoraPaymentsTransactionFromAdyen[] Transactions { get; set; }
    }

    public class SalesResponse
    {
        public AgoraPaymentsSalesByDay[] Sales { get; set; }
    }

    public class SenderConfig
    {
        /// <summary>
        /// Defaults keep a fresh instance non-null and marked live; GetSender overwrites every
        /// property.
        /// </summary>
        public SenderConfig()
        {
            Ecom = new EcomConfig();
            Devices = [];
            IsLiveEnvironment = true;
        }

        public EcomConfig Ecom { get; set; }
        public DeviceConfig[] Devices { get; set; }
        public bool IsLiveEnvironment { get; set; }
    }

    public class DeviceConfig
    {
        public DeviceConfig()
        {
            SerialNumber = string.Empty;
            ApiKey = string.Empty;
        }

        public string SerialNumber { get; set; }
        public string ApiKey { get; set; }
    }

    public class EcomConfig
    {
        public EcomConfig()
        {
            Merchant = string.Empty;
            ApiKey = string.Empty;
        }

        public string Merchant { get; set; }
        public string ApiKey { get; set; }
    }

    #endregion

    #region Fields

    /// <summary>
    /// A single static client is shared by every instance and call.
    /// </summary>
    private static readonly HttpClient httpClient = HttpClientFactory.Create();

    #endregion

    #region Methods

    /// <summary>
    /// Sends requestBody as a UTF-8 JSON POST and synchronously deserializes the reply into T; the
    /// request and response are disposed when the method returns.
    /// </summary>
    private T GetResponse<T>(string url, object requestBody)
    {
        using var httpRequest = new HttpRequestMessage(HttpMethod.Post, url);
        httpRequest.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        httpRequest.Content = new StringContent(JsonConvert.SerializeObject(requestBody), System.Text.Encoding.UTF8, "application/json");
        using var httpResponse = httpClient.Send(httpRequest);
        var responseBody = string.Empty;
        try
        {
            // The body is read before EnsureSuccessStatusCode so it is still available to the
            // error handler when the status check throws.
            using (var stream = httpResponse.Content.ReadAsStream())
            {
                using var stramReader = new IO.StreamReader(stream, detectEncodingFromByteOrderMarks: true);
                responseBody = stramReader.ReadToEnd();
            }

            httpResponse.EnsureSuccessStatusCode();
            return JsonConvert.DeserializeObject<T>(responseBody);
        }
        catch (HttpRequestException ex)
        {
            // Only a 400 with a non-empty body is rewrapped; every other HTTP failure, and a 400
            // with an empty body, is rethrown unchanged.
            if (ex.StatusCode() != HttpStatusCode.BadRequest || string.IsNullOrEmpty(responseBody))
            {
                throw;
            }

            throw new InvalidOperationException(GetErrorDetails(responseBody));
        }
    }

    /// <summary>
    /// Extracts the top-level "error" string; if parsing or reading that field throws for any
    /// reason, the raw body is returned behind a fixed prefix instead.
    /// </summary>
    private static string GetErrorDetails(string maybeJsonResponse)
    {
        try
        {
            return JObject.Parse(maybeJsonResponse)["error"].Value<string>();
        }
        catch
        {
            return $"UNKNOWN ERROR MESSAGE: {maybeJsonResponse}";
        }
    }

    /// <summary>
    /// Puts the cutoff's hour and minute on baseDate with seconds zeroed, converts that local time
    /// to UTC and keeps only "HH:mm". For example, with a local offset of UTC+2 on baseDate, a
    /// 06:30 cutoff becomes "04:30". The base date matters because daylight-saving changes can
    /// shift the offset from one day to the next.
    /// </summary>
    private string GetCutoffTime(DateTime baseDate, DateTime cutoff)
    {
        var posGroupCutoffTime = new DateTime(baseDate.Year, baseDate.Month, baseDate.Day, cutoff.Hour, cutoff.Minute, 0);
        posGroupCutoffTime = posGroupCutoffTime.ToUniversalTime();
        return posGroupCutoffTime.ToString("HH:mm");
    }

    public AgoraPaymentsTransactionFromAdyen GetTransaction(int[] posGroupIds, string psp)
    {
        var sender = GetSender(posGroupIds);
        var url = settingsStore.Load().AgoraPaymentsReportsTransactionByPSPUrl;
        return GetResponse<TransactionResponse>(url, new { Config = sender, PSP = psp }).Transaction;
    }

    public IEnumerable<AgoraPaymentsTransactionFromAdyen> GetTransactions(int[] posGroupIds, DateTime date, DateTime cutoffTime)
    {
        var sender = GetSender(posGroupIds);
        var url = settingsStore.Load().AgoraPaymentsReportsTransactionsByDayUrl;
        return GetResponse<TransactionsResponse>(url, new { Config = sender, Date = date.ToString("yyyy-MM-dd"), CutoffTime = GetCutoffTime(date, cutoffTime) }).Transactions;
    }

    public IEnumerable<AgoraPaymentsSalesByDay> GetSales(int[] posGroupIds, DateTime from, DateTime to, DateTime cutoffTime, bool amexIsExternal)
    {
        var sender = GetSender(posGroupIds);
        var url = settingsStore.Load().AgoraPaymentsReportsSalesByDayUrl;
        // The cutoff is converted using the offset of the from date only, and the same UTC cutoff
        // then covers every day up to to.
        return GetResponse<SalesResponse>(url, new { Config = sender, From = from.ToString("yyyy-MM-dd"), To = to.ToString("yyyy-MM-dd"), CutoffTime = GetCutoffTime(from, cutoffTime), AmexIsExternal = amexIsExternal }).Sales;
    }

    /// <summary>
    /// Devices are built from the pinpad settings gathered first, and the emptiness check runs
    /// before IsLiveEnvironment, so that method always gets at least one source.
    /// </summary>
    private SenderConfig GetSender(int[] posGroupIds)
    {
        var pinpadSettings = GetPinpadSettings(posGroupIds);
        var ecom = GetEcomConfig(posGroupIds);
        var devices = GetDevicesConfig(pinpadSettings);

        EnsureThereIsAtLeastOneConfig(ecom, devices);

        var isLiveEnvironment = IsLiveEnvironment(ecom, pinpadSettings);
        return new SenderConfig
        {
            Ecom = ecom,
            Devices = devices,
            IsLiveEnvironment = isLiveEnvironment
        };
    }

    /// <summary>
    /// Rejects POS groups that have no e-commerce merchant and no AgoraPay pinpad.
    /// </summary>
    private static void EnsureThereIsAtLeastOneConfig(EcomConfig ecom, DeviceConfig[] devices)
    {
        if (string.IsNullOrEmpty(ecom.Merchant) && devices.Length == 0)
        {
            throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_INVALID_POS_GROUPS_BECAUSE_THERE_IS_NO_ADYEN_SETTINGS));
        }
    }

    private static DeviceConfig[] GetDevicesConfig(AdyenPinpadSettings[] pinpadSettings)
    {
        return pinpadSettings
            .Select(x => new DeviceConfig
            {
                SerialNumber = x.DeviceSerial,
                ApiKey = x.ApiKey
            })
            .ToArray();
    }

    private AdyenPinpadSettings[] GetPinpadSettings(int[] posGroupIds)
    {
        AdyenPinpadSettings GetSettings(PosBase pos)
        {
            // Each add element under card-processor yields a name and a value: the trimmed element
            // text, or the value attribute when the text is blank. ToDictionary throws on a
            // repeated name, and the indexers below throw if any of the three agorapay keys is
            // missing.
            var settings = (from up in XDocument.Parse(pos.CardProcessor.SettingsFile.Content).Descendants("card-processor").Elements("add")
                            select new { Name = up.Attribute("name").Value, Value = string.IsNullOrWhiteSpace(up.Value) ? up.Attribute("value").Value : up.Value.Trim() })
                            .ToDictionary(x => x.Name, x => x.Value);

            return new AdyenPinpadSettings()
            {
                ApiKey = settings["agorapay.apiKey"],
                ServiceUrl = settings["agorapay.serviceUrl"],
                DeviceSerial = settings["agorapay.deviceSerial"],
            };
        }

        // Only POS whose group is selected, whose card processor is enabled and whose settings
        // file is AgoraPay contribute a device.
        return posRepository.FindAll()
            .Where(x => x.Group.Id.IsIn(posGroupIds))
            .Where(x => x.CardProcessor.Enabled)
            .Where(x => x.CardProcessor.SettingsFile.IsAgoraPay())
            .Select(GetSettings)
            .ToArray();
    }

    /// <summary>
    /// Records one flag per source: the e-commerce flag comes from the smart-menu payment
    /// environment, and each pinpad flag is true only when its service URL equals the live sync
    /// endpoint. Two different flags throw; otherwise the shared flag is returned.
    /// </summary>
    private bool IsLiveEnvironment(EcomConfig ecom, AdyenPinpadSettings[] pinpadSettings)
    {
        var environments = new List<bool>();
        if (!string.IsNullOrEmpty(ecom.Merchant))
        {
            environments.Add(settingsStore.Load().SmartMenuPaymentEnvironment == SmartMenuPaymentEnvironment.Production);
        }

        environments.AddRange(pinpadSettings.Select(settings => settings.ServiceUrl == "https://terminal-api-live.adyen.com/sync"));
        if (environments.Distinct().Count() > 1)
        {
            throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_INVALID_POS_GROUPS_BECAUSE_THERE_ARE_MIXED_ENVIRONMENTS));
        }

        return environments.FirstOrDefault();
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Only the first selected group whose Adyen settings have a value is used; when none has one,
    /// an empty EcomConfig is returned, which leaves Merchant empty.
    /// </summary>
    private EcomConfig GetEcomConfig(int[] posGroupIds)
    {
        return posGroupRepository.FindAll()
            .Where(x => x.Id.IsIn(posGroupIds))
            .Select(x => x.Workplace.GetSmartMenuPlatformSettings(PaymentPlatformType.Adyen))
            .Select(settings => settings.Convert(x => new EcomConfig
            {
                Merchant = x.As<AdyenSettings>().MerchantAccount,
                ApiKey = x.As<AdyenSettings>().ApiKey
            }))
            .Where(x => x.HasValue)
            .Select(x => x.GetValueOrThrow("No se puede obtener el valor de la configuración de Ágora Payments"))
            .FirstOrDefault() ?? new EcomConfig();
    }

    #endregion
}
