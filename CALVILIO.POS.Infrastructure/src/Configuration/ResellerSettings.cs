/*
 * Holds reseller customization values, all defaulting to off or empty, and launches a configured
 * program when the point of sale or the server starts. PosStarted and ServerStarted each pass
 * their command to TryRun. TryRun does nothing unless reseller mode is on and a command is set,
 * and it logs a failed launch as a warning instead of letting the exception reach the caller.
 */
using System;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.Configuration
{
    public class ResellerSettings
    {
        private readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ResellerSettings));

        public ResellerSettings()
        {
            IsResellerModeEnabled = false;
            RemoteSupportMessage = string.Empty;
            BannerImage = string.Empty;
            BannerAction = string.Empty;
            ResellerCode = string.Empty;
            OnPosStarted = string.Empty;
            OnServerStarted = string.Empty;
            ToolsPassword = string.Empty;
            AdminScript = string.Empty;
            PosScript = string.Empty;
            KdsScript = string.Empty;
        }

        public bool IsResellerModeEnabled { get; set; }
        public string RemoteSupportMessage { get; set; }
        public string BannerImage { get; set; }
        public string BannerAction { get; set; }
        public string ResellerCode { get; set; }
        public string OnPosStarted { get; set; }
        public string OnServerStarted { get; set; }
        public string ToolsPassword { get; set; }
        public string AdminScript { get; set; }
        public string PosScript { get; set; }
        public string KdsScript { get; set; }

        public void PosStarted()
        {
            TryRun(OnPosStarted);
        }

        public void ServerStarted()
        {
            TryRun(OnServerStarted);
        }

        private void TryRun(string program)
        {
            // Both conditions must hold before anything runs. With reseller mode off, even a
            // configured command is ignored, and a null or empty command is skipped without
            // logging.
            if (!IsResellerModeEnabled || String.IsNullOrEmpty(program))
            {
                return;
            }

            try
            {
                // Process.Start does not wait for the launched program, so startup continues while
                // it runs.
                global::System.Diagnostics.Process.Start(program);
            }
            catch (Exception ex)
            {
                // No ha sido posible ejecutar el programa 'program' asociado al arranque de Ágora
                log.Warn("No ha sido posible ejecutar el programa '{0}' asociado al arranque de Ágora".F(program), ex);
            }
        }

    }
}
