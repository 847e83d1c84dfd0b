/*
 * Produces label text from label content and one LabelPrintData.
 */
namespace CALVILIO.POS.Server.Services
{
    public interface ILabelFormatter
    {
        string GetFormattedLabel(string labelContent, LabelPrintData label);
    }
}
