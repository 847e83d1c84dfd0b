/*
 * Stretches an image to a fixed size, 512 by 192 pixels by default, and reduces it to a 1-bit
 * black and white bitmap for printing. The reduction goes through GDI: the scaled bitmap is
 * selected into one memory DC and a new 1-bpp DIB section into another. BitBlt then maps every
 * pixel onto the two-entry palette. A managed Bitmap is made from the DIB, every GDI handle is
 * released, and the caller owns the returned image.
 */
namespace CALVILIO.POS.Infrastructure.Printing.Impl
{
	using global::System;
	using global::System.Drawing;
	using global::System.Drawing.Imaging;
	using global::System.Runtime.InteropServices;

	public class EscPosPrintedImageProcessor : IPrintedImageProcessor
	{
		public const int DEFAULT_IMAGE_WIDTH = 512;
		public const int DEFAULT_IMAGE_HEIGHT = 192;

		const int SRCCOPY = 13369376;
		const uint BI_RGB = 0;
		const uint DIB_RGB_COLORS = 0;

		[DllImport("gdi32.dll")]
		static extern bool DeleteObject(IntPtr hObject);

		[DllImport("user32.dll")]
		public static extern int InvalidateRect(IntPtr hwnd, IntPtr rect, int bErase);

		[DllImport("user32.dll")]
		public static extern IntPtr GetDC(IntPtr hwnd);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

		[DllImport("user32.dll")]
		public static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);

		[DllImport("gdi32.dll")]
		public static extern int DeleteDC(IntPtr hdc);

		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

		[DllImport("gdi32.dll")]
		public static extern int BitBlt(IntPtr hdcDst, int xDst, int yDst,
										  int w, int h, IntPtr hdcSrc,
										  int xSrc, int ySrc, int rop);

		[DllImport("gdi32.dll")]
		static extern IntPtr CreateDIBSection(
			[In] IntPtr hdc,
			[In] ref BITMAPINFO pbmi,
			uint usage,
			out IntPtr ppvBits,
			[In] IntPtr hSection,
			uint dwOffset);

		/// <summary>
		/// Header laid out for CreateDIBSection, with a fixed 256-entry colour table so it marshals
		/// the same way for 1 and 8 bits per pixel.
		/// </summary>
		private struct BITMAPINFO {
			public uint biSize;
			public int biWidth, biHeight;
			public short biPlanes, biBitCount;
			public uint biCompression, biSizeImage;
			public int biXPelsPerMeter, biYPelsPerMeter;
			public uint biClrUsed, biClrImportant;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
			public uint[] cols;
		}

		public Image PrepareForPrinting(Image image, int width = DEFAULT_IMAGE_WIDTH, int height = DEFAULT_IMAGE_HEIGHT)
		{
			// The scaled intermediate is disposed here; only the converted bitmap leaves the
			// method.
			using (Bitmap b = GetScaledBitmap(image, width, height))
				return CopyToBpp(b, 1);
		}

		static Bitmap GetScaledBitmap(Image image, int width, int height)
		{
			// Draws the whole source into the target rectangle, so the aspect ratio is not kept.
			Bitmap cropped = new Bitmap(width, height);

			using (Graphics g = Graphics.FromImage(cropped))
				g.DrawImage(image, 0, 0, width, height);

			return cropped;
		}

		private static Bitmap CopyToBpp(Bitmap b, int bpp)
		{
			if (bpp != 1 && bpp != 8)
				throw new ArgumentException("1 or 8", "bpp");

			// Plan: built the bitmap manually from hBitmap
			int w = b.Width, h = b.Height;
			IntPtr hbm = b.GetHbitmap();
			// Ok, now make a BITMAPINFO so that we can create a new DIB and copy our bitmap data into it
			BITMAPINFO bmi = new BITMAPINFO();
			// 40 is the size of the header fields alone, without the colour table.
			bmi.biSize = 40;
			bmi.biWidth = w;
			bmi.biHeight = h;
			bmi.biPlanes = 1;
			bmi.biBitCount = (short) bpp;
			bmi.biCompression = BI_RGB;
			// Rows are rounded up to a multiple of 8 pixels: for w = 500 and h = 192, (500 + 7) &
			// ~7 = 504, and 504 * 192 / 8 = 12096 bytes.
			bmi.biSizeImage = (uint)((w + 7 & 0xFFFFFFF8) * h / 8);
			bmi.biXPelsPerMeter = 1000000; // not really important
			bmi.biYPelsPerMeter = 1000000; // not really important
			// Now for the colour table.
			uint ncols = (uint) 1 << bpp;
			bmi.biClrUsed = ncols;
			bmi.biClrImportant = ncols;
			bmi.cols = new uint[256];
			
			// Index 0 is black and index 1 white, the only two colours a 1-bpp pixel can take.
			if (bpp == 1)
			{
				bmi.cols[0] = MAKERGB(0,0,0);
				bmi.cols[1] = MAKERGB(255,255,255);
			}
			else
			{
				for (int i=0;i<ncols;i++)
					bmi.cols[i] = MAKERGB(i, i, i);
			}

			// Create the new bitmap
			IntPtr pixelp=IntPtr.Zero;
			IntPtr dibHandle = CreateDIBSection(IntPtr.Zero, ref bmi, DIB_RGB_COLORS, out pixelp, IntPtr.Zero, 0);

			// get the screen DC and create two new compatible DCs
			IntPtr scrDC = GetDC(IntPtr.Zero);
			IntPtr hdc = CreateCompatibleDC(scrDC);
			IntPtr hdc2 = CreateCompatibleDC(scrDC);

			// select our bitmaps into the DCs
			SelectObject(hdc, hbm);
			SelectObject(hdc2, dibHandle);
					

			// Blit a copy of the original bitmap into the DIB
			BitBlt(hdc2, 0, 0, w, h, hdc, 0, 0, SRCCOPY);

			Bitmap img = Bitmap.FromHbitmap(dibHandle);

			// The DCs, the screen DC and both bitmap handles are released only after the managed
			// Bitmap has been built from the DIB handle.
			DeleteDC(hdc);
			DeleteDC(hdc2);
			ReleaseDC(IntPtr.Zero, scrDC);
			DeleteObject(hbm);
			DeleteObject(dibHandle);

			return img;
		}

		/// <summary>
		/// Packs b into the low byte, r into the second and g into the third; every palette here
		/// uses equal values, so this order doesn't change them.
		/// </summary>
		private static uint MAKERGB(int r, int g, int b) { return (uint)((b & 255) | ((r & 255) << 8) | ((g & 255) << 16)); }
	}
}
