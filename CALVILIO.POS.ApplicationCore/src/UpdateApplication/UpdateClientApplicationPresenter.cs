/*
 * Downloads the client updater from the URL in its ClientUpgrade context and hands the bytes to
 * the upgrade launcher, all inside a progress view. Success ends with SetCompleted. Any exception
 * during the download, the notice or the launch is logged, shown as an error and ends with
 * SetFailed.
 */
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.Update;
using log4net;
using System;
using System.Windows.Forms;
namespace CALVILIO.POS.ApplicationCore.UpdateApplication {
  public class UpdateClientApplicationPresenter : PresenterWithContext<ClientUpgrade>, IUpdateClientApplicationPresenter {
    private readonly IDownloader downloader;
    private readonly IProgressView view;
    private readonly IUpgradeLauncher launcher;
    private readonly ILog logger;

    public UpdateClientApplicationPresenter(IDownloader downloader, IProgressView view, IUpgradeLauncher launcher, ILog logger) {
      this.downloader = downloader;
      this.logger = logger;
      this.launcher = launcher;
      this.view = view;
    }

    public override void Execute() {
      // The work runs in the callback given to view.Show, with v as the progress view to update.
      view.Show(Localize.Text(Res.Msg.MSG_UPDATE), Localize.Text(Res.Msg.MSG_DOWNLOADING_COMPONENTS_TO_UPDATE_APPLICATION), v => {
        try {
          v.DynamicMessage = string.Format("Descargando componentes...");

          var uri = Context.UrlToDownloadUpdater;
          // The whole package is held in memory, then passed as content to LaunchUpgrade.
          var content = downloader.DownloadToMemory(uri);


          // The notice is shown before LaunchUpgrade is called.
          v.ShowMessageBox(Localize.Text(Res.Msg.MSG_UPDATE_HAS_BEEN_DOWNLOADED), Localize.Text(Res.Common.WARNING),MessageBoxIcon.Asterisk);
          launcher.LaunchUpgrade(content);

          // Reached only if the launcher returned without throwing.
          SetCompleted();
        }
        catch (Exception error) {

          logger.Error("No se ha podido descargar la actualización", error);

          view.ShowMessageBox(Localize.Text(Res.Msg.MSG_UPDATE_COULD_NOT_BE_APPLIED, error.Message),Localize.Text(Res.Common.ERROR), MessageBoxIcon.Error);
          
          SetFailed();
        }
      
      });
    }
  }
}
