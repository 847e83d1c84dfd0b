/*
 * Connects the POS server to a card payment gateway for two jobs: checking a merchant identifier
 * and key by requesting a payment token, and refunding an earlier card payment. Each call loads
 * the server settings to choose the test or production host. Each request is signed with an
 * uppercase SHA-256 hex digest of its fields concatenated with the merchant key. GetResponse posts
 * the request as JSON, rejects any status other than 200 and deserializes the reply. A refund
 * reads the original transaction from its stored XML and returns a new card transaction whose XML
 * copies the card details and adds the refund reply's data.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.CardProcessor.UniversalPay;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using Newtonsoft.Json;

namespace CALVILIO.POS.Server.Services.Impl
{
    /// <summary>
    /// Proporciona acceso a la pasarela de pago de UniversalPay.
    /// </summary>
    public class UniversalPayGateway : RefundPaymentGateway, IUniversalPayGateway
    {
        /// <summary>
        /// Loaded on each call rather than kept, so a change of payment environment in the settings
        /// applies from the next request.
        /// </summary>
        private readonly IObjectPersister<ServerSettings> settingsStore;
        /// <summary>
        /// One client shared by all instances of this class, created once by the static constructor
        /// and not disposed here.
        /// </summary>
        private static readonly HttpClient httpClient;

        #pragma warning disable S3963
        #pragma warning disable CA1810
        // No necesitamos finalización de HttpClient
        static UniversalPayGateway()
        {
            httpClient = HttpClientFactory.Create();
        }
        #pragma warning restore CA1810
        #pragma warning restore S3963

        public UniversalPayGateway(IObjectPersister<ServerSettings> settingsStore)
        {
            this.settingsStore = settingsStore;
        }

        private string GetGatewayUrl(SmartMenuPaymentEnvironment environment)
        {
            // Any environment other than Test goes to the production host.
            if (environment != SmartMenuPaymentEnvironment.Test)
                return "https://tpvvirtual.universalpay.es";
            else
                return "https://tpvvirtual-test.universalpay.es";
        }

        private string GetRefundUrl(SmartMenuPaymentEnvironment environment)
        {
            // The relative path starts with a slash, so it replaces any path on the base address
            // and keeps only its scheme and host.
            return new Uri(new Uri(this.GetGatewayUrl(environment)), "/client2/rservices/refund").ToString();
        }

        private string GetCreateTokenUrl(SmartMenuPaymentEnvironment environment)
        {
            return new Uri(new Uri(this.GetGatewayUrl(environment)), "/client2/token-pro").ToString();
        }

        public void AssertCredentialsAreValid(string merchant, string key)
        {
            // Twelve hex characters from a new GUID; the "N" format has no hyphens. This gives
            // each check its own operation id.
            string operation = Guid.NewGuid().ToString("N").Substring(0, 12);
            // Built from the same values sent in the body below, in this order: merchant, amount,
            // operation and the three callback addresses, with the key appended last.
            string signature = Sha256Hash($"{merchant}100{operation}https://menu.example/validate-credentials" +
                                          $"https://menu.example/validate-credentials/ok" +
                                          $"https://menu.example/validate-credentials/ko{key}");

            var response = this.GetResponse<CreateTokenResult>(this.GetCreateTokenUrl(this.settingsStore.Load().SmartMenuPaymentEnvironment), new
            {
                MERCHANT_IDENTIFIER = merchant,
                MERCHANT_AMOUNT = "100", 
                MERCHANT_OPERATION = operation,
                MERCHANT_URL = "https://menu.example/validate-credentials",
                MERCHANT_URLOK = "https://menu.example/validate-credentials/ok",
                MERCHANT_URLKO = "https://menu.example/validate-credentials/ko",
                MERCHANT_SIGNATURE = signature,
                USER_IDENTIFIER = "",
                USER_MODULE = new { PAYMENT_AMOUNT = "1.00", PURPOSE = "Verify Credentials", PAYMENT_TYPE = "PN" },
            });

            // Credentials count as valid only when the token is non-empty and the result code is
            // "000". Otherwise the gateway's code and description go into the exception message.
            if (string.IsNullOrEmpty(response.TOKEN) || response.TOKEN_RESULT.CODE != "000")
            {
                throw new InvalidOperationException(CALVILIO.Common.Extensions.StringExtensions.F("[{0}] {1}", response.TOKEN_RESULT.CODE, response.TOKEN_RESULT.DESCRIPTION));
            }
        }

        protected override CardTransactionType CardTransactionType
        {
            get { return CardTransactionType.UniversalPay; }
        }

        protected override CardTransaction Refund(DocumentPayment payment)
        {
            try
            {
                // Merchant and key come from the platform settings of the workplace whose POS took
                // the payment. Missing settings throw, and the catch below wraps that failure like
                // any other.
                var platformSettings = payment.Pos.Workplace.GetSmartMenuPlatformSettings(PaymentPlatformType.UPay).
                    GetValueOrThrow("La plataforma de UPay no está configurada").
                    As<UPaySettings>();

                // The stored XML of the original payment supplies the operation and amount sent
                // below, so the refund asks for the full original amount.
                var previousTransactionData = XmlSerializer<UniversalPayTransactionData>.Deserialize(payment.CardTransaction.XmlDetails);
                var url = this.GetRefundUrl(this.settingsStore.Load().SmartMenuPaymentEnvironment);
                var paymentOperation = previousTransactionData.PaymentOperation;
                var merchant = platformSettings.Merchant;
                var merchantAmount = previousTransactionData.PaymentAmount;
                var key = platformSettings.Key;
                // Signed over merchant, amount, operation and key in that order, the same fields
                // that go into the body.
                var merchantSignature = Sha256Hash($"{merchant}{merchantAmount}{paymentOperation}{key}");

                var result = this.GetResponse<RefundResult>(url, new
                {
                    MERCHANT_AMOUNT = merchantAmount,
                    MERCHANT_IDENTIFIER = merchant,
                    MERCHANT_OPERATION = paymentOperation,
                    MERCHANT_SIGNATURE = merchantSignature,
                });

                // Both the request error code and the refund code must be "000". On failure the
                // whole reply, as indented JSON, goes into the message.
                if (result.errorCode != "000" || result.refundCode != "000")
                {
                    throw new InvalidOperationException(CALVILIO.Common.Extensions.StringExtensions.F("ERROR/REFUND CODE:\r\n{0}", JsonConvert.SerializeObject(result, Formatting.Indented)));
                }

                // Card details, currency and channel are copied from the original payment. Code,
                // operation, signature and authorization come from the refund reply. The date is
                // taken from SystemTime in a fixed text format, and Type marks the record as a
                // refund.
                var resultData = new UniversalPayTransactionData
                {
                    Currency = previousTransactionData.Currency,
                    MerchantIdentifier = platformSettings.Merchant,
                    MerchantOperation = previousTransactionData.MerchantOperation,
                    PaymentAmount = previousTransactionData.PaymentAmount,
                    PaymentChannel = previousTransactionData.PaymentChannel,
                    PaymentCode = result.refundCode,
                    PaymentDate = SystemTime.Now().ToString("yyyy-MM-dd HH:mm:ss"),
                    PaymentOperation = result.refundOperation,
                    Signature = result.signature,
                    Type = UniversalPayTransactionType.Refund,
                    Params = new UniversalPayTransactionParamsData
                    {
                        AuthorizationCode = result.authorisactionCode,
                        BankOperation = previousTransactionData.Params.BankOperation,
                        CardCountry = previousTransactionData.Params.CardCountry,
                        CardHolder = previousTransactionData.Params.CardHolder,
                        CardNumber = previousTransactionData.Params.CardNumber,
                        CardToken = previousTransactionData.Params.CardToken,
                        CardType = previousTransactionData.Params.CardType,
                        ExpirationDate = previousTransactionData.Params.ExpirationDate,
                        PaymentSecure = previousTransactionData.Params.PaymentSecure,
                        PaymentSecureReason = previousTransactionData.Params.PaymentSecureReason,
                        Recurrent = previousTransactionData.Params.Recurrent
                    }
                };

                // The new transaction carries the refund operation from the reply together with
                // the XML of the record built above.
                return new CardTransaction(resultData.PaymentOperation, resultData.ToXml(), CardTransactionType.UniversalPay);
            }
            catch (Exception exception)
            {
                // Every failure, whether from settings, XML, HTTP or gateway codes, surfaces as a
                // DomainException. Its localized message includes the original message, and the
                // original is kept as the inner exception.
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_REFUND_DELIVERY_PAYMENTS, exception.Message), exception);
            }
        }

        private T GetResponse<T>(string url, object requestBody)
        {
            // Sends synchronously with a UTF-8 JSON body. The reply is read in full before the
            // status check so that an error message can include it.
            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(requestBody), Encoding.UTF8, "application/json");
                using (var response = httpClient.Send(request))
                {
                    string content;
                    using (var stream = response.Content.ReadAsStream())
                    {
                        using (var reader = new System.IO.StreamReader(stream, detectEncodingFromByteOrderMarks: true))
                        {
                            content = reader.ReadToEnd();
                        }
                    }
                    // Only 200 counts as success; any other status, including other 2xx codes,
                    // throws with the code, reason and body.
                    if (response.StatusCode != HttpStatusCode.OK)
                        throw new InvalidOperationException($"SERVER STATUS CODE: {(int)response.StatusCode} {response.ReasonPhrase}. {content}");

                    // Newtonsoft binds JSON keys to the public fields of T by name, so renaming
                    // fields in the result classes below breaks the mapping.
                    return JsonConvert.DeserializeObject<T>(content);
                }
            }
        }

        private static string Sha256Hash(string value)
        {
            // Produces 64 uppercase hex characters, two per byte of the digest of the input's
            // UTF-8 bytes.
            using (var sha = System.Security.Cryptography.SHA256.Create())
                return string.Join("", sha.ComputeHash(Encoding.UTF8.GetBytes(value)).Select(x => x.ToString("X2")));
        }

        /// <summary>
        /// Reply of the refund call. Its field names mirror the JSON keys, spelling included, and
        /// are read by Refund.
        /// </summary>
        private class RefundResult
        {
            public string errorCode;
            public string refundCode;
            public string refundOperation;
            public string authorisactionCode;
            public string signature;
        }

        /// <summary>
        /// Reply of the token request. AssertCredentialsAreValid checks TOKEN and the CODE inside
        /// TOKEN_RESULT.
        /// </summary>
        private class CreateTokenResult
        {
            public string TOKEN;
            public Result TOKEN_RESULT;

            public class Result
            {
                public string CODE;
                public string DESCRIPTION;
            }
        }
    }
}
