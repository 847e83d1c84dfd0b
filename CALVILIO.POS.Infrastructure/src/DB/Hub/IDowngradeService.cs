/*
 * Converts XML content so that it matches an earlier application version.
 */
namespace CALVILIO.POS.Infrastructure.DB.Hub
{
    public interface IDowngradeService
    {
        string Downgrade(string xmlContent, string applicationVersion);
    }
}
