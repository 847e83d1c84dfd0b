namespace CALVILIO.POS.Server.IntegrationServices
{
    /// <summary>
    /// Integration service over JSON documents.
    /// </summary>
    public interface IJsonIntegrationService : IIntegrationService
    {
    }
}
