/*
 * Page orientation for PDF output; Portrait is 0, the default.
 */
namespace CALVILIO.POS.Common
{
    public enum PDFOrientation
    {
        Portrait,
        Landscape
    }
}
