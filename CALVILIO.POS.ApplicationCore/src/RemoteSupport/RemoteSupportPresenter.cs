using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Common.Localization;
using log4net;
using System;

namespace CALVILIO.POS.ApplicationCore.RemoteSupport
{
    /// <summary>
    /// Presentador de la asistencia remota
    /// </summary>
    public class RemoteSupportPresenter : Presenter, IRemoteSupportPresenter
    {
        private readonly IRemoteSupportView view;
        private readonly CALVILIO.POS.ApplicationCore.Services.IRemoteSupportService service;
        private readonly ILog logger;

        /// <summary>
        /// Constructor
        /// </summary>
        public RemoteSupportPresenter(IRemoteSupportView view, 
                                      IRemoteSupportService service,
                                      ILog logger)
        {
            this.view = view;
            this.logger = logger;
            this.service = service;
        }

        /// <summary>
        /// Ejecución del presentador para mostrar la vista de la asistencia remota
        /// </summary>
        public override void Execute()
        {
            // In reseller mode, only a message box is shown. The support dialog is never opened,
            // so Connect cannot be reached from this path.
            if(service.IsDistributorSupportEnabled())
            {
                // Si está activado el modo distribuidor mostramos el mensaje para ponerse en contacto con él
                MessageBox.Show(service.GetDistributorSupportMessage(), Localize.Text(Res.Common.WARNING), System.Windows.Forms.MessageBoxIcon.Information);
            }
            else
            {
                // Si no mostramos las condiciones de asistencia remota y la opción de activarla
                view.AttachPresenter(this);
                // The presenter is attached before the dialog is shown, because the view's button
                // and key handlers call it.
                ShowOwnedDialog(view);
            }
        }

        /// <summary>
        /// Cancelación de la vista
        /// </summary>
        public void Cancel()
        {
            // Cancel marks the presenter as failed, and setting DialogResult closes the modal
            // dialog.
            SetFailed();
            view.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Conexión con el software de soporte
        /// </summary>
        public void Connect()
        {
            try
            {
                service.Connect();
            }
            catch (Exception e)
            {
                // A launch failure is shown to the user with the exception text and then logged.
                // The exception is not rethrown.
                MessageBox.Show(Localize.Text(Res.Msg.MSG_COULD_NOT_EXECUTE_REMOTE_SUPPORT, e.Message), 
                                Localize.Text(Res.Common.ERROR), 
                                System.Windows.Forms.MessageBoxIcon.Error);
                logger.Error("No se ha podido ejecutar la asistencia remota");
            }
            // This runs whether or not the launch succeeded, so the dialog always closes with OK
            // after Connect.
            SetCompleted();
            view.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
    }
}
