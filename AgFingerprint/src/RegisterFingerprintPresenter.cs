/*
 * Drives one enrollment session. It decodes the server connection details from the launch
 * argument, shows the view modally, opens the reader and feeds each asynchronous capture into a
 * FingerprintEnrollment. Once four good captures are collected, the merged template is uploaded
 * and the dialog closes with OK. Errors during capture or upload reset the enrollment so the count
 * starts again. Cancel stops capture, disposes the reader and closes the dialog.
 */
using DPUruNet;

namespace AgFingerprint
{
    public class RegisterFingerprintPresenter
    {
        private readonly RegisterFingerpintView view;
        private readonly Log log;
        private readonly Reader reader;
        private readonly FingerprintEnrollment enrollment;
        /// <summary>
        /// Filled in Run before the dialog opens; RegisterFingerprint adds the encoded template
        /// just before upload.
        /// </summary>
        private ConnectionParams connectionParams;

        public RegisterFingerprintPresenter(Log log, Reader reader)
        {
            this.log = log;
            this.reader = reader;

            enrollment = new FingerprintEnrollment();

            view = new RegisterFingerpintView();
        }

        public void Run(string[] args)
        {
            try
            {
                log.Debug(string.Format("Iniciando petición de registro de huellas [args]: {0}", args));

                var encodedString = args[0].Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries)[1].Replace("/", string.Empty);

                connectionParams = WebHelper.GetConnectionParams(encodedString);

                view.AttachPresenter(this);

                // Blocks until something sets the view's DialogResult.
                view.ShowDialog();
            }
            catch (Exception ex)
            {
                Messages.ShowError("No ha sido posible registrar la huella.\r\nError: {0}", ex.Message);

                log.Error("No ha sido posible registrar la huella", ex);

                view.DialogResult = DialogResult.OK;
            }
        }

        public void StartCapture()
        {
            ResetEnrollment();

            log.Debug("Abriendo lector de huellas...");

            view.ShowStatus("Comunicando con el lector de huellas...");

            var captureResult = reader.Open(Constants.CapturePriority.DP_PRIORITY_COOPERATIVE);

            // On failure the dialog is closed with Cancel before any capture handler is attached.
            if (captureResult != Constants.ResultCode.DP_SUCCESS)
            {
                log.Debug($"No se ha podido abrir el lector de huellas. Código de Error: {captureResult}");

                view.ShowMessage($"No se ha podido abrir el lector de huellas. Código de Error: {captureResult}");

                view.DialogResult = DialogResult.Cancel;

                return;
            }

            // Captures arrive through this callback once CaptureAsync starts, in ANSI image format
            // at the reader's first listed resolution.
            reader.On_Captured += new Reader.CaptureCallback(OnCaptured!);

            var resultStartCapture = reader.CaptureAsync(Constants.Formats.Fid.ANSI, Constants.CaptureProcessing.DP_IMG_PROC_DEFAULT, reader.Capabilities.Resolutions[0]);

            if (resultStartCapture != Constants.ResultCode.DP_SUCCESS)
            {
                log.Debug($"No se ha podido iniciar la captura de huellas. Código de Error:  {resultStartCapture}");

                view.ShowMessage($"No se ha podido iniciar la captura de huellas. Código de Error: {resultStartCapture}");

                view.DialogResult = DialogResult.Cancel;
            }

            view.ShowStatus("Inciando lectura de huellas...");
        }

        public void Cancel()
        {
            ResetEnrollment();

            reader.CancelCapture();

            reader.Dispose();

            view.DialogResult = DialogResult.Cancel;
        }

        private void ResetEnrollment()
        {
            enrollment.Reset();

            view.Reset();
        }

        void OnCaptured(CaptureResult captureResult)
        {
            try
            {
                // A rejected capture only shows the reason and keeps the captures already
                // accepted.
                if (enrollment.TryToAddCapture(captureResult, out var errorMessage) == false)
                {
                    view.ShowMessage(errorMessage);

                    return;
                }

                view.ShowStatus($"Huella leída correctamente ({enrollment.Size} / {FingerprintEnrollment.MIN_REQUIRED_CAPTURES}).");

                view.ShowSample(enrollment.LastCapture);

                // With fewer than four accepted captures, nothing more happens until the next
                // callback.
                if (!enrollment.IsCompleted)
                {
                    return;
                }

                RegisterFingerprint(enrollment.Create());

                view.ShowMessage("El registro se realizó correctamente");

                view.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                log.Error("No ha sido posible registrar la huella digital. Error: " + ex.Message, ex);

                view.ShowMessage("No ha sido posible registrar la huella digital.\r\nError: " + ex.Message);

                // Any failure, including a failed merge or an HTTP error, clears all captures so
                // enrollment restarts from zero.
                ResetEnrollment();
            }
        }

        void RegisterFingerprint(byte[] enrollment)
        {
            // The template bytes travel as Base64 text; the server's response body is only logged.
            connectionParams.FingerPrint = Convert.ToBase64String(enrollment);

            log.Debug("Registrando huella: result: " + WebHelper.Upload(connectionParams));
        }
    }
}
