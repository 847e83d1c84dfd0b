/*
 * Initializes cash control settings from an XML string and returns them afterwards.
 */
namespace CALVILIO.POS.Infrastructure.Configuration
{
    public interface ICashControlSettingsStore
    {
        void Initialize(string xmlSettings);

        CashControlSettings GetSettings();
    }
}
