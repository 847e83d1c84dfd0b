/*
 * Collects fingerprint captures one at a time and merges at least four of them into a single
 * registration template returned as bytes. Each good capture becomes a pre-registration feature
 * set, and a grayscale preview of the latest one is kept. Callers feed captures through
 * TryToAddCapture, poll IsCompleted and then call Create. Reset discards everything so a new
 * sequence can begin.
 */
using DPUruNet;
using System.Runtime.InteropServices;
namespace AgFingerprint
{
    public class FingerprintEnrollment
    {
        public const int MIN_REQUIRED_CAPTURES = 4;

        /// <summary>
        /// Feature sets in capture order; only captures that pass every check in TryToAddCapture
        /// are added, so Size counts accepted captures.
        /// </summary>
        private readonly IList<Fmd> enrollmentFmds;
        private Bitmap? lastCaptureBitmap;

        public FingerprintEnrollment()
        {
            enrollmentFmds = new List<Fmd>();

            // Starts with a white 1x1 placeholder so LastCapture has an image before any capture
            // is accepted.
            lastCaptureBitmap = CreateEmptyBitmap();
        }

        /// <summary>
        /// Rejects the capture when reading failed, quality is not good or feature extraction
        /// fails, leaving the collected list unchanged; the error text is meant for the user.
        /// </summary>
        public bool TryToAddCapture(CaptureResult captureResult, out string errorMessage)
        {
            if (captureResult.Data is null || captureResult.ResultCode != Constants.ResultCode.DP_SUCCESS)
            {
                errorMessage = "La huella no se pudo leer correctamente.";

                return false;
            }

            if (captureResult.Quality != Constants.CaptureQuality.DP_QUALITY_GOOD)
            {
                errorMessage = "La huella no tiene la calidad deseada.";

                return false;
            }

            DataResult<Fmd> createResult = FeatureExtraction.CreateFmdFromFid(captureResult.Data, Constants.Formats.Fmd.DP_PRE_REGISTRATION);

            if (createResult.ResultCode != Constants.ResultCode.DP_SUCCESS)
            {
                errorMessage = "No se pudieron obtener correctamente las características de la huella.";

                return false;
            }

            // The preview is built from the last view of the capture, while the features come from
            // the whole capture data.
            var view = captureResult.Data.Views.Last();

            lastCaptureBitmap = CreateBitmap(view.RawImage, view.Width, view.Height);

            enrollmentFmds.Add(createResult.Data);

            errorMessage = "";

            return true;
        }

        public int Size => enrollmentFmds.Count;

        public Bitmap? LastCapture => lastCaptureBitmap;

        private Bitmap CreateEmptyBitmap()
        {
            var sample = new Bitmap(1, 1);

            using (var g = Graphics.FromImage(sample))
            {
                g.FillRectangle(Brushes.White, new Rectangle(0, 0, 1, 1));
            }

            return sample;
        }

        private Bitmap CreateBitmap(byte[] bytes, int width, int height)
        {
            // Each 8-bit gray pixel is repeated into blue, green and red, so an input of 10,200
            // becomes 10,10,10,200,200,200; bytes must hold at least width times height values.
            var rgbBytes = new byte[bytes.Length * 3];
            for (int i = 0; i <= bytes.Length - 1; i++)
            {
                rgbBytes[i * 3] = bytes[i];
                rgbBytes[(i * 3) + 1] = bytes[i];
                rgbBytes[(i * 3) + 2] = bytes[i];
            }

            // Generate bitmap out of the image data
            Bitmap bitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            var data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                     System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            // Rows are copied one at a time because the bitmap stride is padded to a multiple of
            // four bytes: a width of 3 gives 9 bytes of pixels but a stride of 12.
            for (int i = 0; i <= bitmap.Height - 1; i++)
            {
                IntPtr p = new IntPtr(data.Scan0.ToInt64() + data.Stride * i);

                Marshal.Copy(rgbBytes, i * bitmap.Width * 3, p, bitmap.Width * 3);
            }

            bitmap.UnlockBits(data);

            return bitmap;
        }


        public bool IsCompleted => Size >= MIN_REQUIRED_CAPTURES;

        public byte[] Create()
        {
            if (!IsCompleted)
            {
                throw new InvalidOperationException($"No se han leído al menos {MIN_REQUIRED_CAPTURES} huellas.");
            }

            // Merges every collected pre-registration set, not only the first four, into one
            // registration template; a failure throws with the result code.
            var resultEnrollment = DPUruNet.Enrollment.CreateEnrollmentFmd(Constants.Formats.Fmd.DP_REGISTRATION, enrollmentFmds);

            if (resultEnrollment.ResultCode == Constants.ResultCode.DP_SUCCESS)
            {
                return resultEnrollment.Data.Bytes;
            }
            else
            {
                throw new InvalidOperationException($"No se ha podido crear la inscripción de la huella. Error Code: {resultEnrollment.ResultCode}");
            }
        }

        public void Reset()
        {
            this.enrollmentFmds.Clear();

            lastCaptureBitmap = CreateEmptyBitmap();
        }
    }
}
