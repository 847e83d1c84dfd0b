/*
 * Holds the Adyen payment platform's account values behind IPaymentPlatformSettings. The
 * parameterless constructor chains to the full one. It passes the same marker string for the first
 * five values and empty strings for the two external ones. Equality and hashing use only the
 * merchant account, API key, client key and Google merchant id. Two instances that differ only in
 * store or external values therefore compare equal and hash alike.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Restaurant
{
    public class AdyenSettings : IPaymentPlatformSettings
    {
        /// <summary>
        /// The chained constructor's null checks pass here, because every argument is non-null.
        /// </summary>
        public AdyenSettings()
            : this("#!PosWithoutAdyen!#", "#!PosWithoutAdyen!#", "#!PosWithoutAdyen!#", "#!PosWithoutAdyen!#", "#!PosWithoutAdyen!#", "", "")
        {
        }

        /// <summary>
        /// Only merchantAccount, apiKey, clientKey and googleMerchantId are checked for null. Store
        /// and the two external values are stored as given, null included.
        /// </summary>
        public AdyenSettings(string merchantAccount, string store, string apiKey, string clientKey, string googleMerchantId, string externalApiBaseUrl, string externalWebhookHmac)
        {
            Check.Require(merchantAccount != null, "La cuenta de comerciante no puede ser nula.");
            Check.Require(apiKey != null, "La clave API no puede ser nula.");
            Check.Require(clientKey != null, "La clave de cliente no puede ser nula.");
            Check.Require(googleMerchantId != null, "El ID de comerciante de Google no puede ser nulo");

            MerchantAccount = merchantAccount;
            ApiKey = apiKey;
            ClientKey = clientKey;
            GoogleMerchantId = googleMerchantId;
            Store = store;
            ExternalApiBaseUrl = externalApiBaseUrl;
            ExternalWebhookHmac = externalWebhookHmac;
        }

        public PaymentPlatformType PlatformType
        {
            get { return PaymentPlatformType.Adyen; }
        }

        public string MerchantAccount { get; private set; }

        public string ApiKey { get; private set; }

        public string ClientKey { get; private set; }

        public string GoogleMerchantId { get; private set; }

        /// <summary>
        /// The last three properties have public setters and are excluded from equality, so
        /// changing them does not affect Equals or GetHashCode.
        /// </summary>
        public string ExternalApiBaseUrl { get; set; }

        public string ExternalWebhookHmac { get; set; }

        public string Store { get; set; }

        /// <summary>
        /// Takes part in Equals only after the caller has ruled out null, so other is never null
        /// here.
        /// </summary>
        protected bool Equals(AdyenSettings other)
        {
            return string.Equals(MerchantAccount, other.MerchantAccount) 
                && string.Equals(ApiKey, other.ApiKey) 
                && string.Equals(ClientKey, other.ClientKey) 
                && string.Equals(GoogleMerchantId, other.GoogleMerchantId);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires the exact runtime type, so a derived instance never equals a base instance,
            // even with the same values.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((AdyenSettings) obj);
        }

        /// <summary>
        /// Folds the same four values that Equals compares, using multiply-by-397 and XOR, and
        /// treats null as 0. Overflow wraps inside unchecked instead of throwing. This keeps the
        /// hash consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = (MerchantAccount != null ? MerchantAccount.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (ApiKey != null ? ApiKey.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (ClientKey != null ? ClientKey.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (GoogleMerchantId != null ? GoogleMerchantId.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
