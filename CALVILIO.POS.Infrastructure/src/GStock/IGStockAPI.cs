/*
 * Validates client credentials, obtains an access token, and uploads a workplace's XML file using
 * that token.
 */
namespace CALVILIO.POS.Infrastructure.GStock
{
    public interface IGStockAPI
    {
        bool ValidateCredentials(string clientId, string clientSecret);

        string GetAccessToken();

        void UploadFile(string accessToken, string workplaceReference, string xmlFileContent);
    }
}
