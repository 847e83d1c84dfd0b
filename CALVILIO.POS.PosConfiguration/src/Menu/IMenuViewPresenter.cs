/*
 * Menu presenter contract that combines user commands (configure POS or server, update, launch
 * URLs, show licenses) with Show* status callbacks that update the view; it is also disposable.
 */
using System;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.PosConfiguration.Menu {

    public interface IMenuViewPresenter : IPresenter<Result>, IDisposable {
        void ConfigurePos();
        void ConfigureServer();
        void ShowPosStatus(string posStatus);
        void ShowBackupState(BackupStateDTO state);
        void UpdateServerApplication();
        void ShowServerStatus(PosSettings posSettings);
        void LaunchAdmin(string url);
        void LaunchWebPos(string url);
        void ShowLicenseInfo();
    }
}
