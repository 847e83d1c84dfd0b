/*
 * Output formats for messages: plain text, HTML or an ESC/POS print preview.
 */
namespace CALVILIO.POS.Infrastructure.Proxies
{
    public enum MessageFormat
    {
        PlainText,
        HTML,
        EscPosPrintPreview,
    }
}
