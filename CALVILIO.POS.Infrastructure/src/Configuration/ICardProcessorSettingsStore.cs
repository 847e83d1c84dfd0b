/*
 * Initializes card processor settings from an XML string and returns them afterwards.
 */
namespace CALVILIO.POS.Infrastructure.Configuration
{
    public interface ICardProcessorSettingsStore
    {
        void Initialize(string xmlSettings);

        CardProcessorSettings GetSettings();
    }
}
