/*
 * Server configuration actions: connect to a bus URL, save settings while optionally disabling
 * server components, cancel, show the keyboard.
 */
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.PosConfiguration.ServerConfiguration {
    
    public interface IServerConfigurationPresenter : IPresenter<Result> {
        void ConnectTo(string busUrl);
        void Save(PosSettings settings, bool disableServerComponents);
        void Cancel();
        void ShowKeyBoard();
    }
}
