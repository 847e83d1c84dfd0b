/*
 * Prepares an image for printing at a target size, which defaults to 512x192.
 */
using System.Drawing;

namespace CALVILIO.POS.Infrastructure.Printing
{
    public interface IPrintedImageProcessor
    {
        Image PrepareForPrinting(Image image, int width = 512, int height = 192);
    }
}
