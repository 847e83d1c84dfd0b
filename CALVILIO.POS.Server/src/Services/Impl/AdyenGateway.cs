using System;
using System.Net;
using System.Net.Http;
using System.Text;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.CardProcessor.Adyen;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using Newtonsoft.Json;

namespace CALVILIO.POS.Server.Services.Impl
{
    /// <summary>
    /// Proporciona acceso a la pasarela de pago de Adyen (API de checkout): comprobación de
    /// credenciales y devolución de pagos de SmartMenu.
    /// </summary>
    public class AdyenGateway : RefundPaymentGateway, IAdyenGateway
    {
        private readonly IObjectPersister<ServerSettings> settingsStore;
        private static readonly HttpClient httpClient = HttpClientFactory.Create();

        public AdyenGateway(IObjectPersister<ServerSettings> settingsStore)
        {
            this.settingsStore = settingsStore;
        }

        /// <summary>
        /// Every environment except Test goes to the live host.
        /// </summary>
        private string GetCheckoutUrl(string path)
        {
            return (this.settingsStore.Load().SmartMenuPaymentEnvironment != SmartMenuPaymentEnvironment.Test
                ? "https://checkout-live.adyen.com/v71"
                : "https://checkout-test.adyen.com/v71") + path;
        }

        /// <summary>
        /// Asks the payment methods of the merchant account with the API key; a rejected key or
        /// account throws InvalidOperationException with the gateway's answer.
        /// </summary>
        public void AssertCredentialsAreValid(string merchant, string store, string apiKey, string clientKey, string googleMerchantId)
        {
            this.GetResponse<object>(this.GetCheckoutUrl("/paymentMethods"), apiKey, new { merchantAccount = merchant, store });
        }

        protected override CardTransactionType CardTransactionType
        {
            get { return CardTransactionType.Adyen; }
        }

        /// <summary>
        /// Refunds the whole amount of the original transaction by its PSP reference. Any failure
        /// is rethrown as a DomainException with a localized message that includes the cause.
        /// </summary>
        protected override CardTransaction Refund(DocumentPayment payment)
        {
            try
            {
                var settings = payment.Pos.Workplace.GetSmartMenuPlatformSettings(PaymentPlatformType.Adyen)
                    .GetValueOrThrow("La plataforma de Adyen no está configurada")
                    .As<AdyenSettings>();
                var previous = XmlSerializer<AdyenEcommerceTransactionData>.Deserialize(payment.CardTransaction.XmlDetails);

                var result = this.GetResponse<RefundResult>(this.GetCheckoutUrl("/payments/" + previous.PspReference + "/refunds"), settings.ApiKey, new
                {
                    merchantAccount = settings.MerchantAccount,
                    reference = previous.MerchantReference,
                    amount = new { currency = previous.Currency, value = previous.Amount },
                });

                var resultData = new AdyenEcommerceTransactionData
                {
                    Amount = previous.Amount,
                    Currency = previous.Currency,
                    PspReference = result.pspReference,
                    Type = AdyenTransactionType.Refund,
                    MerchantAccountCode = settings.MerchantAccount,
                    MerchantReference = previous.MerchantReference,
                    PaymentMethod = previous.PaymentMethod,
                    EventDate = SystemTime.Now().ToString("yyyy-MM-ddTHH:mm:ss"),
                    CardSummary = previous.CardSummary,
                    CardHolderName = previous.CardHolderName,
                };

                return new CardTransaction(resultData.PspReference, XmlSerializer<AdyenEcommerceTransactionData>.Serialize(resultData), CardTransactionType.Adyen);
            }
            catch (Exception exception)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_REFUND_DELIVERY_PAYMENTS, exception.Message), exception);
            }
        }

        /// <summary>
        /// Posts the body as UTF-8 JSON with the API key header; a status other than 200/201
        /// throws with the server text.
        /// </summary>
        private T GetResponse<T>(string url, string apiKey, object requestBody)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Headers.Add("X-API-Key", apiKey);
                request.Content = new StringContent(JsonConvert.SerializeObject(requestBody), Encoding.UTF8, "application/json");
                using (var response = httpClient.SendAsync(request).GetAwaiter().GetResult())
                {
                    var content = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.Created)
                        throw new InvalidOperationException($"SERVER STATUS CODE: {(int)response.StatusCode} {response.ReasonPhrase}. {content}");

                    return JsonConvert.DeserializeObject<T>(content);
                }
            }
        }

        /// <summary>
        /// Field names follow the JSON property names of the refund response.
        /// </summary>
        private class RefundResult
        {
            public string pspReference;
            public string status;
        }
    }
}
