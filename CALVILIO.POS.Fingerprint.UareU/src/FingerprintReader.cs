/*
 * Identifies a user by fingerprint, using the first attached reader and a list of enrolled users
 * supplied at start. Start decodes each user's Base64 templates, stops any earlier session, opens
 * the reader exclusively, subscribes OnCaptured and begins an asynchronous capture. Each capture
 * is checked, turned into a verification template and compared with every stored template. Zero,
 * one or several matching users each produce a different status. Results are not returned. They
 * are written to one status field that callers poll and reset through GetStatusAndClear, with
 * writes and the read-and-reset done under a lock on the instance.
 */
using DPUruNet;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.NativeBridge.Handlers.Fingerprint.Services;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Fingerprint.UareU
{
    public class FingerprintReader : IFingerprintReader
    {
        private readonly ILog log = LogManager.GetLogger(typeof(FingerprintReader));

        private const int PROBABILITY_ONE = int.MaxValue;


        /// <summary>
        /// Null until Start opens a reader, and set back to null by Stop or by a capture that fails
        /// to start.
        /// </summary>
        private Reader? reader;
        private List<UserFingerprints> fingerprints;
        /// <summary>
        /// Becomes true only after capture is running, and Stop does nothing while it is false.
        /// </summary>
        private bool started;
        /// <summary>
        /// New statuses are built by calling methods on the current value, so each update derives
        /// from the previous one.
        /// </summary>
        private ReaderStatus status = ReaderStatus.EMPTY;

        public FingerprintReader()
        {
            this.started = false;
        }

        public void Start(UserFingerprintDTO[] fingerprints)
        {
            lock (this)
            {
                log.DebugFormat("Iniciando lector de huellas... Estado anterior: {0}", started ? "Iniciado" : "Detenido");

                // Conversion happens before Stop, so invalid Base64 throws a FormatException out
                // of Start before the running session is touched or the user list is replaced.
                this.fingerprints = fingerprints.Select(x => new UserFingerprints(x)).ToList();

                // Detenemos la lectura antes de nada
                this.Stop();

                // Buscamos el primer lector
                this.reader = ReaderCollection.GetReaders().FirstOrDefault();

                // Si no hay lector devolvemos error
                if (this.reader == null)
                {
                    log.Warn("No hay ningún lector de huellas conectado.");
                    // UpdateStatus takes the same lock again, which is allowed because Monitor
                    // locks are reentrant.
                    this.UpdateStatus(this.status.ReportFailure(Localize.Text(Res.Msg.MSG_FINGERPRINT_CANNOT_BE_OPENED_OR_STARTED)));
                    return;
                }

                log.Debug("Abriendo lector de huellas...");

                // Exclusive priority asks the SDK for sole use of the device while it is open.
                var result = reader.Open(Constants.CapturePriority.DP_PRIORITY_EXCLUSIVE);
                if (result != Constants.ResultCode.DP_SUCCESS)
                {
                    log.Debug($"No se ha podido abrir el lector de huellas. Código de Error: {result}");
                    this.UpdateStatus(this.status.ReportFailure(Localize.Text(Res.Msg.MSG_FINGERPRINT_CANNOT_BE_OPENED_OR_STARTED)));
                    return;
                }

                // The handler is attached before CaptureAsync so that no capture can arrive
                // without a listener.
                reader.On_Captured += OnCaptured;

                // ANSI image data is requested because OnCaptured feeds captureResult.Data to
                // FeatureExtraction, and the first listed resolution is used.
                var captureResult = reader.CaptureAsync(Constants.Formats.Fid.ANSI, Constants.CaptureProcessing.DP_IMG_PROC_DEFAULT, reader.Capabilities.Resolutions[0]);
                if (captureResult != Constants.ResultCode.DP_SUCCESS)
                {
                    log.Debug($"No se ha podido iniciar la captura de huellas. Código de Error:  {captureResult}");
                    // The handler is detached and the reader released so a failed start leaves no
                    // open device, and started stays false.
                    reader.On_Captured -= OnCaptured;
                    reader.Dispose();
                    this.reader = null;
                    this.UpdateStatus(this.status.ReportFailure(Localize.Text(Res.Msg.MSG_FINGERPRINT_CANNOT_BE_OPENED_OR_STARTED)));
                    return;
                }

                log.Debug($"Lector de huellas iniciado");
                this.UpdateStatus(this.status.ReportStatus(Localize.Text(Res.Msg.MSG_FINGERPRINT_READER_READY)));
                this.started = true;
            }
        }

        /// <summary>
        /// Runs from the SDK's capture callback and is not wrapped in the instance lock. Any
        /// exception is logged and swallowed, so the status can remain at "reading".
        /// </summary>
        private void OnCaptured(CaptureResult captureResult)
        {
            try
            {
                this.UpdateStatus(this.status.ReportStatus(Localize.Text(Res.Msg.MSG_FINGERPRINT_READING_FINGERPRINT)));

                log.DebugFormat("Escaneando huella...");

                // Missing data and an unsuccessful result code are treated alike as a read error.
                if (captureResult.Data == null || captureResult.ResultCode != Constants.ResultCode.DP_SUCCESS)
                {
                    this.UpdateStatus(this.status.ReportFailure(Localize.Text(Res.Msg.MSG_FINGERPRINT_READING_ERROR)));
                    log.Debug("La huella no se pudo leer correctamente.");
                    return;
                }

                // Every quality other than good is rejected, even when the image data itself is
                // present.
                if (captureResult.Quality != Constants.CaptureQuality.DP_QUALITY_GOOD)
                {
                    this.UpdateStatus(this.status.ReportFailure(Localize.Text(Res.Msg.MSG_FINGERPRINT_READING_POOR_QUALITY_FINGERPRINT)));
                    log.Debug("La huella no tiene la calidad deseada.");
                    return;
                }

                DataResult<Fmd> resultConversion = FeatureExtraction.CreateFmdFromFid(captureResult.Data, Constants.Formats.Fmd.DP_VERIFICATION);
                if (resultConversion.ResultCode != Constants.ResultCode.DP_SUCCESS)
                {
                    this.UpdateStatus(this.status.ReportFailure(Localize.Text(Res.Msg.MSG_FINGERPRINT_READING_ERROR)));
                    log.Debug("La huella no se pudo leer correctamente como Fmd.");
                    return;
                }

                int start = Environment.TickCount;

                // A user matches when any one of their templates compares successfully with a
                // score below the fixed limit. A comparison error counts as no match for that
                // template only.
                var matches = fingerprints
                    .Where(x => x.Fingerprints.Any(fmd =>
                    {
                        // Index 0 selects the first view in both the stored template and the
                        // captured template.
                        var resultComparison = Comparison.Compare(fmd, 0, resultConversion.Data, 0);
                        return resultComparison.ResultCode == Constants.ResultCode.DP_SUCCESS && resultComparison.Score < 21474;
                    })).ToArray();

                log.DebugFormat("Encontradas {0} huellas en {1} ms", matches.Length, Environment.TickCount - start);

                if (matches.Length == 0)
                {
                    this.UpdateStatus(this.status.VerificationFailed(Localize.Text(Res.Msg.MSG_FINGERPRINT_NOT_IDENTIFIED)));
                }
                else if (matches.Length == 1)
                {
                    log.DebugFormat("Leída huella para el usuario '{0}'", matches[0].UserName);
                    this.UpdateStatus(this.status.UserVerified(matches[0].UserId));
                }
                else
                {
                    // Names are joined for the log and the message, for example two users A and B
                    // give "A, B".
                    var usernames = string.Join(", ", matches.Select(x => x.UserName).ToArray());
                    log.WarnFormat("Existen varios usuarios con la misma huella registrada: {0}", usernames);
                    this.UpdateStatus(this.status.VerificationFailed(Localize.Text(Res.Msg.MSG_FINGERPRINT_AMBIGUOUS_FINGERPRINT, usernames)));
                }

                log.Debug("Proceso de validación de huella finalizado");

                // Built from the verification status just stored rather than from EMPTY.
                this.UpdateStatus(this.status.ReportStatus(Localize.Text(Res.Msg.MSG_FINGERPRINT_READER_READY)));
            }
            catch (Exception e)
            {
                log.Error("No ha sido posible identificar la huella digital. Error: " + e.Message, e);
            }
        }

        public void Stop()
        {
            // Monitor locks are reentrant, so Start can call this while already holding the lock.
            lock (this)
            {
                log.DebugFormat("Deteniendo lector de huellas...");

                if (!this.started)
                {
                    log.DebugFormat("El lector de huellas ya estaba detenido.");
                    return;
                }

                if (reader != null)
                {
                    // Capture is cancelled before the reader is disposed, which stops further
                    // On_Captured callbacks first.
                    reader.CancelCapture();
                    reader.Dispose();

                    reader = null;

                    log.DebugFormat("Lector de huellas detenido.");
                }

                // Any status not yet read by GetStatusAndClear is discarded here.
                this.UpdateStatus(ReaderStatus.EMPTY);

                this.started = false;
            }
        }

        public bool IsStarted => started;

        private void UpdateStatus(ReaderStatus newStatus)
        {
            lock (this)
            {
                this.status = newStatus;
            }
        }

        /// <summary>
        /// Reading and resetting under one lock delivers each status once. Later polls get EMPTY
        /// until something new is stored.
        /// </summary>
        public ReaderStatus GetStatusAndClear()
        {
            lock (this)
            {
                var result = this.status;
                this.status = ReaderStatus.EMPTY;
                return result;
            }
        }
    }

    /// <summary>
    /// Holds one user's identity with their stored templates decoded into SDK Fmd objects.
    /// </summary>
    public class UserFingerprints
    {
        public UserFingerprints(UserFingerprintDTO user)
        {
            UserId = user.UserId;
            UserName = user.UserName;
            // Each Base64 string becomes one Fmd, and an invalid string throws a FormatException
            // to the caller.
            Fingerprints = user.Fingerprints.Select(x => new Fmd(Convert.FromBase64String(x), 1, "1.0.0")).ToArray()!;
        }

        public Fmd[] Fingerprints { get; private set; }

        public int UserId { get; private set; }

        public string UserName { get; private set; }
    }
}
