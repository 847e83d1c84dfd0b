/*
 * Adds a credential check for Adyen (merchant, store, API key, client key and Google merchant id)
 * to a refund payment gateway.
 */
namespace CALVILIO.POS.Server.Services
{
    using CALVILIO.POS.Domain.Documents;

    public interface IAdyenGateway : IRefundPaymentGateway
    {
        void AssertCredentialsAreValid(string merchant, string store, string apiKey, string clientKey, string googleMerchantId);
    }
}
