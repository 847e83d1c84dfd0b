/*
 * Builds printer command bytes for a Base64 image, optionally at double size.
 */
namespace CALVILIO.POS.Infrastructure.Printing
{
    public interface IImageCommandBuilder
    {
        byte[] GetPrintCommand(string base64EncodedImage, bool doubleSize);
    }
}
