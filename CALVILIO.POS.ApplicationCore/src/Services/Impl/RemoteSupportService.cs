using CALVILIO.Common.System;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using System.IO;

namespace CALVILIO.POS.ApplicationCore.Services.Impl
{
    /// <summary>
    /// Servicio que implementa las funcionalidades de asistencia remota 
    /// </summary>
    public class RemoteSupportService : IRemoteSupportService
    {
        /// <summary>
        /// Nombre del ejecutable para la asistencia remota
        /// </summary>
        private const string SUPPORT_EXE = "InstantSupport.exe";

        private readonly CALVILIO.Common.System.IProcessManager processManager;
        private readonly ISystemEnvironment environment;
        private readonly IObjectPersister<ResellerSettings> resellerSettingsStore;

        /// <summary>
        /// Constructor
        /// </summary>
        public RemoteSupportService(CALVILIO.Common.System.IProcessManager processManager, ISystemEnvironment environment,
                                    IObjectPersister<ResellerSettings> resellerSettingsStore)
        {
            this.resellerSettingsStore = resellerSettingsStore;
            this.environment = environment;
            this.processManager = processManager;
        }

        /// <summary>
        /// Método para conectarse con el software de soporte
        /// </summary>
        public void Connect()
        {
            // Ruta del ejecutable de asistencia remota
            string supportExePath = Path.Combine(environment.ApplicationLocation, SUPPORT_EXE);
            // The support tool is expected next to the application binaries and starts with no
            // arguments. A failure to launch propagates to the caller.
            this.processManager.Run(supportExePath, string.Empty);
        }

        /// <summary>
        /// Método que comprueba si el TPV se ha integrado en un programa de distribuidores
        /// </summary>
        public virtual bool IsDistributorSupportEnabled()
        {
            // Settings are reloaded on each call, so a change to reseller mode takes effect
            // without a restart.
            return resellerSettingsStore.Load().IsResellerModeEnabled;
        }

        /// <summary>
        /// Método que devuelve el mensaje de asistencia remota para los equipos integrados como distribuidores
        /// Por defecto 'Contacte con su distribuidor'
        /// Si esto viene relleno se puede cambiar por cualquier cosa
        /// </summary>
        public virtual string GetDistributorSupportMessage()
        {
            ResellerSettings settings = resellerSettingsStore.Load();

            // The custom text is used only when reseller mode is on and the text is non-empty.
            // Otherwise the localized default message is returned.
            if (settings.IsResellerModeEnabled && !string.IsNullOrEmpty(settings.RemoteSupportMessage))
            {
                return settings.RemoteSupportMessage;
            }

            return CALVILIO.POS.Common.Localization.Localize.Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_CONTACT_YOUR_DISTRIBUTOR);
        }
    }
}
