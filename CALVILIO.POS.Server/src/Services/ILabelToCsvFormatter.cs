/*
 * Formats labels as CSV: a header string, and a line for a given LabelPrintData.
 */
namespace CALVILIO.POS.Server.Services
{
    public interface ILabelToCsvFormatter
    {
        string GetFormattedCsvHeader();
        string GetFormattedCsvLine(LabelPrintData label);
    }
}
