/*
 * Image helpers built on System.Drawing and native GDI calls. GetResized fits an image into a box
 * while keeping its proportions, and the two byte-array methods encode an image as JPEG or PNG.
 * To1BitPerPixel converts a bitmap to black and white by blitting it into a two-colour DIB
 * section. Every method returns a new object or array and leaves the source image undisposed.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace CALVILIO.POS.Infrastructure.Extensions;

public static class ImageExtensions
{
  private const int SRCCOPY = 0x00CC0020;

  private const uint BI_RGB = 0;

  private const uint DIB_RGB_COLORS = 0;

  /// <summary>
  /// Source: https://stackoverflow.com/questions/1922040/how-to-resize-an-image-c-sharp/1940575#1940575
  /// </summary>
  public static Image GetResized(this Image image, int width, int height)
  {
    // The smaller ratio wins so the result fits both limits: 400x200 into 100x100 gives ratios
    // 0.25 and 0.5, so 0.25 and a 100x50 result. A side that rounds to 0 makes the Bitmap
    // constructor throw.
    float scalingWidth = ((float)width) / image.Width;
    float scalingHeight = ((float)height) / image.Height;
    float scaleRatio = Math.Min(scalingWidth, scalingHeight);
    Size newImageSize = new((int)Math.Round(image.Width * scaleRatio, 0, MidpointRounding.AwayFromZero), (int)Math.Round(image.Height * scaleRatio, 0, MidpointRounding.AwayFromZero));
    Bitmap result = new(newImageSize.Width, newImageSize.Height);

    using (Graphics g = Graphics.FromImage(result))
    {
      g.InterpolationMode = InterpolationMode.HighQualityBicubic;
      g.SmoothingMode = SmoothingMode.HighQuality;
      g.PixelOffsetMode = PixelOffsetMode.HighQuality;

      g.DrawImage(image, 0, 0, result.Width, result.Height);
    }

    return result;
  }

  public static byte[] ToJpegByteArray(this Image image, long quality = 100L)
  {
    using MemoryStream stream = new();

    using EncoderParameters e = new(1);
    // First throws if no JPEG encoder is installed.
    ImageCodecInfo encoder = ImageCodecInfo.GetImageEncoders().First(x => x.FormatID == ImageFormat.Jpeg.Guid);
    e.Param[0] = new EncoderParameter(Encoder.Quality, quality);

    image.Save(stream, encoder, e);
    stream.Flush();
    return stream.ToArray();
  }

  public static byte[] ToPngByteArray(this Image image)
  {
    using MemoryStream stream = new();

    image.Save(stream, ImageFormat.Png);
    
    stream.Flush();
    return stream.ToArray();
  }

  /// <summary>
  /// A header followed by a colour table marshalled inline as 256 entries; biSize = 40 is the byte
  /// size of the eleven header fields.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  private struct BITMAPINFO
  {
    public uint biSize;
    public int biWidth;
    public int biHeight;
    public short biPlanes;
    public short biBitCount;
    public uint biCompression;
    public uint biSizeImage;
    public int biXPelsPerMeter;
    public int biYPelsPerMeter;
    public uint biClrUsed;
    public uint biClrImportant;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
    public uint[] cols;
  }

  [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
  private static extern bool DeleteObject([In] nint hObject);

  [DllImport("user32.dll", EntryPoint = "GetDC")]
  private static extern nint GetDC(nint hwnd);

  [DllImport("gdi32.dll", EntryPoint = "CreateCompatibleDC")]
  private static extern nint CreateCompatibleDC([In] nint hdc);

  [DllImport("user32.dll", EntryPoint = "ReleaseDC")]
  private static extern int ReleaseDC([In] nint hwnd, [In] nint hdc);

  [DllImport("gdi32.dll", EntryPoint = "DeleteDC")]
  private static extern int DeleteDC([In] nint hdc);

  [DllImport("gdi32.dll", EntryPoint = "SelectObject")]
  private static extern nint SelectObject([In] nint hdc, [In] nint hgdiobj);

  [DllImport("gdi32.dll", EntryPoint = "BitBlt")]
  private static extern int BitBlt([In] nint hdcDst, [In] int xDst, [In] int yDst, [In] int w, [In] int h, [In] nint hdcSrc, [In] int xSrc, [In] int ySrc, [In] int rop);

  [DllImport("gdi32.dll", EntryPoint = "CreateDIBSection")]
  private static extern nint CreateDIBSection([In] nint hdc, ref BITMAPINFO bmi, [In] uint Usage, out nint bits, [In] nint hSection, [In] uint dwOffset);

  public static Bitmap To1BitPerPixel(this Bitmap bitmap)
  {
    int w = bitmap.Width;
    int h = bitmap.Height;

    // GetHbitmap creates a GDI bitmap that must be freed with DeleteObject below.
    nint hbitmap = bitmap.GetHbitmap();

    BITMAPINFO bi;

    bi = new BITMAPINFO();
    bi.biSize = 40;
    bi.biWidth = w;
    bi.biHeight = h;
    bi.biPlanes = 1;
    bi.biBitCount = 1;
    bi.biCompression = BI_RGB;
    // The width is rounded up to a multiple of 8 pixels before bits become bytes: w=10 and h=3
    // give 16*3/8 = 6.
    bi.biSizeImage = (uint)((w + 7L & 0xFFFFFFF8) * h / 8);
    bi.biXPelsPerMeter = 1000000;
    bi.biYPelsPerMeter = 1000000;
    bi.biClrUsed = 2;
    bi.biClrImportant = 2;

    // Only the first two entries are used, matching biClrUsed: index 0 is black and index 1 is
    // white.
    bi.cols = new uint[256];
    bi.cols[0] = MakeRGB(0, 0, 0);
    bi.cols[1] = MakeRGB(255, 255, 255);

    // With DIB_RGB_COLORS the table holds literal colours, and the pixel pointer is discarded
    // because GDI draws into the section.
    nint hbmMono = CreateDIBSection(IntPtr.Zero, ref bi, DIB_RGB_COLORS, out _, IntPtr.Zero, 0);

    nint DC = GetDC(IntPtr.Zero);

    nint hdc1 = CreateCompatibleDC(DC);
    SelectObject(hdc1, hbitmap);
    nint hdc2 = CreateCompatibleDC(DC);
    SelectObject(hdc2, hbmMono);
    // Blitting from the colour bitmap's DC into the monochrome one lets GDI map each pixel onto
    // the two-entry palette.
    BitBlt(hdc2, 0, 0, w, h, hdc1, 0, 0, SRCCOPY);

    // FromHbitmap copies the pixels into a managed Bitmap, so both GDI handles can be freed
    // afterwards.
    Bitmap bmp = Image.FromHbitmap(hbmMono);

    // The DCs are deleted before the bitmaps because GDI will not delete a bitmap that is still
    // selected into a DC.
    DeleteDC(hdc1);
    DeleteDC(hdc2);
    ReleaseDC(IntPtr.Zero, DC);
    DeleteObject(hbitmap);
    DeleteObject(hbmMono);

    return bmp;
  }

  private static uint MakeRGB(int r, int g, int b) => (uint)((b & 255) | ((r & 255) << 8) | ((g & 255) << 16));
}
