/*
 * Refund-capable payment gateway that adds a check of merchant and key credentials.
 */
namespace CALVILIO.POS.Server.Services;

public interface IUniversalPayGateway : IRefundPaymentGateway
{
    void AssertCredentialsAreValid(string merchant, string key);
}
