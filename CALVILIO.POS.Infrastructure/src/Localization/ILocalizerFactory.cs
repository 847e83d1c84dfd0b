/*
 * Supplies localizers for the current thread or for a language code, sets the language that new
 * localizers use, and destroys localizers after use.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Infrastructure.Localization
{
    public interface ILocalizerFactory
    {
        void SetLanguageForNewLocalizers(string languageCode);
        
        ILocalizer GetCurrentThreadLocalizer();

        ILocalizer GetLocalizer(string languageCode);

        void Destroy(ILocalizer localizer);
    }
}
