/*
 * Returns a localized copy of a report definition stream for a given language.
 */
namespace CALVILIO.POS.Infrastructure.Localization
{
    public interface IReportLocalizer
    {
        Stream Localize(Stream reportDefinition, string language);
    }
}
