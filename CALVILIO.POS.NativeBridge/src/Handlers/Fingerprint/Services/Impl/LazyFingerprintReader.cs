/*
 * Wraps the fingerprint reader so that it is created only on first use, and only after the driver
 * check passes. Every call first honours Enable, then runs the driver check again, and only then
 * touches the reader, which is loaded by type name on first access. Start must come before
 * GetStatus, or GetStatus reports that the reader cannot be opened. When drivers are missing,
 * GetStatus returns the failure that Start recorded.
 */
namespace CALVILIO.POS.NativeBridge.Handlers.Fingerprint.Services.Impl
{
    using CALVILIO.Common.DBC;
    using CALVILIO.POS.Bus.Security.DTOs;
    using CALVILIO.POS.Common.Localization;
    using CALVILIO.POS.Infrastructure.System;
    using log4net;
    using Microsoft.Win32;
    using System;
    using System.IO;
    using System.Reflection;

    public class LazyFingerprintReader : ILazyFingerprintReader
    {
        private readonly Lazy<IFingerprintReader> reader;

        private readonly ILog log = LogManager.GetLogger(typeof(LazyFingerprintReader));

        /// <summary>
        /// Only Start writes this, when drivers are missing, and GetStatus returns it only in that
        /// case.
        /// </summary>
        private ReaderStatus status;

        public LazyFingerprintReader()
        {
            status = ReaderStatus.EMPTY;

            // Lazy defers loading the reader's assembly until first use. In the default
            // thread-safe mode, an exception thrown by the factory is cached and rethrown on every
            // later access to Value.
            reader = new(
                () =>
                {
                    var type = Type.GetType("CALVILIO.POS.Fingerprint.UareU.FingerprintReader, CALVILIO.POS.Fingerprint.UareU", true);
                    Check.Require(type != null, "No se ha encontrado el tipo FingerprintReader");
                    return (IFingerprintReader)Activator.CreateInstance(type!)!;
                });
        }

        private IFingerprintReader FingerprintReader => reader.Value;

        public bool Enable { get; set; }

        public void Start(UserFingerprintDTO[] fingerprints)
        {
            if (!Enable) { return; }

            if (!AreDriversInstalled())
            {
                status = status.ReportFailure(Localize.Text(Res.Msg.MSG_FINGERPRINT_DRIVERS_ARE_NOT_INSTALLED));

                return;
            }

            FingerprintReader.Start(fingerprints);
        }

        public void Stop()
        {
            if (!Enable || !AreDriversInstalled()) { return; }

            FingerprintReader.Stop();
        }

        public ReaderStatus GetStatus()
        {
            if (!Enable) { return ReaderStatus.EMPTY; }
            if (!AreDriversInstalled()) { return status; }
            if (!FingerprintReader.IsStarted) { return ReaderStatus.EMPTY.ReportStatus(Localize.Text(Res.Msg.MSG_FINGERPRINT_CANNOT_BE_OPENED_OR_STARTED)); }
            return FingerprintReader.GetStatusAndClear();
        }

        /// <summary>
        /// The checks run in this order: the registry key, its install path value, the managed dll
        /// under that path, and the dll's public key token against an expected value. The first
        /// check that fails logs at Debug and returns false, and any exception is logged at Error
        /// and also gives false. This runs on every Start, Stop and GetStatus call.
        /// </summary>
        private bool AreDriversInstalled()
        {
            try
            {
                using var key = Registry64.Open(RegistryHive.LocalMachine, @"SOFTWARE\DigitalPersona", Registry64.RegSAM.Read);
                if (key == null)
                {
                    log.Debug("No se encuentra la clave SOFTWARE\\DigitalPersona");
                    return false;
                }

                var path = key.GetStringValue("DigitalPersonaPath");
                if (string.IsNullOrEmpty(path))
                {
                    log.Debug("No se encuentra la ruta de instalación de los drivers de DigitalPersona");
                    return false;
                }

                var fileToTest = Path.Combine(path, @"U.are.U RTE\Windows\Lib\DotNET\DPUruNet.dll");
                if (!File.Exists(fileToTest))
                {
                    log.Debug($"No se encuentra la dll {fileToTest}");
                    return false;
                }

                // Assembly.LoadFrom loads the dll into the process just to read its name.
                var publicKey = Assembly.LoadFrom(fileToTest).GetName().GetPublicKeyToken();

                var dpUruNetKey = Convert.ToHexStringLower(publicKey ?? Array.Empty<byte>());
                if (dpUruNetKey != "7f32ef930fec5e5f")
                {
                    log.Debug($"La firma de la dll no coincide. Se esperaba 7f32ef930fec5e5f, pero es {dpUruNetKey}");
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                log.Error("No se encuentran instalados los drivers del lector de huellas.", ex);
                return false;
            }
        }
    }
}
