/*
 * Runs the server monitor screen while a service watchdog is active. The watchdog is started
 * before the presenter's Run call and stopped after Run returns. The factory chooses this command
 * when no switch is given.
 */
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.ServerCfgApplication.Management.Monitor;
using CALVILIO.POS.ServerCfgApplication.Services;

namespace CALVILIO.POS.ServerCfgApplication.Commands.Impl
{
    public class ShowServerMonitorCommand : ICommand
    {
        private readonly IServerMonitorPresenter presenter;
        private readonly IServiceWatchDog serviceWatchDog;
        
        public ShowServerMonitorCommand(IServerMonitorPresenter presenter, IServiceWatchDog serviceWatchDog)
        {
            this.presenter = presenter;
            this.serviceWatchDog = serviceWatchDog;
        }

        public void Execute(CommandLineArgs args)
        {
            serviceWatchDog.Start();
            presenter.Run();
            serviceWatchDog.Stop();
        }
    }
}
