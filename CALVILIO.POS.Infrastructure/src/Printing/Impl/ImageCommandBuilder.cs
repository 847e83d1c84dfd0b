/*
 * Converts a base64-encoded image into one printer byte sequence. The sequence is a GS 0x2a
 * download header carrying the size, then the image packed as one bit per dot, then a GS 0x2f
 * print command. Decoding goes through System.Drawing, and each pixel is reduced to dot or no dot
 * by its luminance. Finished sequences are kept in a per-instance cache, keyed by the size flag
 * together with the image string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Drawing;
using CALVILIO.POS.Infrastructure.Printing;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Infrastructure.Printing.Impl
{
    public class ImageCommandBuilder : IImageCommandBuilder
    {
        private const byte GS = 0x1d;
        /// <summary>
        /// Holds at most 16 entries. Keys have the form "True:&lt;base64&gt;" or
        /// "False:&lt;base64&gt;".
        /// </summary>
        private readonly FixedSizeCache<string, byte[]> imageCommandCache = new FixedSizeCache<string, byte[]>(16);

        private static byte[] GetDownloadImageCommand(int width, int height)
        {
            // Width and height are both rounded up to whole bytes, e.g. a
            // 100x50 image gives 13 and 7.
            return new byte[] { GS, 0x2a, (byte)((width + 7) / 8), (byte)((height + 7) / 8) };
        }

        private static byte[] GetPrintImageCommand(bool doubleSize)
        {
            // The last byte is one of two values, chosen by doubleSize.
            return new byte[] { GS, 0x2f, doubleSize ? (byte)0x33 : (byte)0x30 };
        }

        public virtual byte[] GetPrintCommand(string base64EncodedImage, bool doubleSize)
        {
            // The flag is part of the key, so one image printed at both sizes takes two cache
            // entries.
            var cacheKey = string.Format("{0}:{1}", doubleSize, base64EncodedImage);

            if (imageCommandCache.ContainsKey(cacheKey))
            {
                return imageCommandCache[cacheKey];
            }

            // An invalid base64 string or unreadable image throws here, so nothing is cached for
            // it. Copying into a new Bitmap lets GetPixel work whatever the source format is.
            using (var ms = new MemoryStream(Convert.FromBase64String(base64EncodedImage)))
            using (var orig = Image.FromStream(ms))
            using (var image = new Bitmap(orig))
            {

                var result = new List<byte>();

                // The order is fixed: the header carrying the dimensions, then the data it
                // describes, then the print command.
                result.AddRange(GetDownloadImageCommand(image.Width, image.Height));
                result.AddRange(GetImageData(image));
                result.AddRange(GetPrintImageCommand(doubleSize));
                var bytes = result.ToArray();

                imageCommandCache[cacheKey] = bytes;

                return bytes;
            }
        }

        private static IEnumerable<byte> GetImageData(Bitmap image)
        {
            var result = new List<byte>();

            // Data goes column by column, each column packed top to bottom into bytes; blank
            // columns pad the width to a multiple of 8.
            for (int x = 0; x < (image.Width + 7) / 8 * 8; x++)
            {
                var line = new List<byte>();
                for (int y = 0; y < image.Height; y++)
                {
                    // Padding columns past the real width are all zero, so they print nothing.
                    var bit = x < image.Width ? ToDot(image.GetPixel(x, y)) : (byte)0;
                    line.Add(bit);
                }
                result.AddRange(PackInBytes(line));
            }
            return result;
        }

        private static IEnumerable<byte> PackInBytes(ICollection<byte> bytes)
        {
            var byteList = new List<byte>(bytes);
            // Pads a column to whole bytes. A height of 50 gives 56 bits, which is 7 bytes and
            // matches the header's (50+7)/8.
            while (byteList.Count % 8 != 0)
                byteList.Add(0);
            var result = new List<byte>(byteList.Count / 8);
            for (int i = 0; i < byteList.Count; i += 8)
            {
                // The first dot goes to bit 7. For example, 1,0,0,0,0,0,0,1 packs to 0x81.
                var b = (byteList[i] << 7) | (byteList[i + 1] << 6) | (byteList[i + 2] << 5) | (byteList[i + 3] << 4) | (byteList[i + 4] << 3) | (byteList[i + 5] << 2) | (byteList[i + 6] << 1) | byteList[i + 7];
                result.Add((byte)b);
            }
            return result;
        }

        private static byte ToDot(Color color)
        {
            // Channels run 0 to 255, so any luminance above half of 255 counts as white; darker
            // pixels print a dot.
            var lum = color.R * 0.299 + color.G * 0.587 + color.B * 0.114;

            // Pure red (255,0,0) gives 76.2 and prints a dot. White gives 255 and prints none.
            return (byte)((lum > 127.5) ? 0 : 1);
        }
    }
}
