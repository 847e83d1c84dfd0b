/*
 * Initializes table payment settings from an XML string and returns them afterwards.
 */
namespace CALVILIO.POS.Infrastructure.Configuration
{
    public interface ITablePaymentSettingsStore
    {
        void Initialize(string xmlSettings);

        TablePaymentSettings GetSettings();
    }
}
