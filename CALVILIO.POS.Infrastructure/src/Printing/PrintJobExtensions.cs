/*
 * Gets the localizer for a print job's language code from the given localizer factory.
 */
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Localization;

namespace CALVILIO.POS.Infrastructure.Printing
{
    public static class PrintJobExtensions
    {
        public static ILocalizer CreateLocalizer(this PrintJob printJob, ILocalizerFactory factory)
        {
            return factory.GetLocalizer(printJob.LanguageCode);
        }
    }
}
