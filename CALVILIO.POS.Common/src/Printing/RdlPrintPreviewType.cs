/*
 * Two RDL preview outputs, with Rdl at zero and Pdf at one.
 */
namespace CALVILIO.POS.Common.Printing
{
    public enum RdlPrintPreviewType
    {
        Rdl = 0,
        Pdf = 1
    }
}
