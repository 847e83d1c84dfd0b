/*
 * Opens the server-configuration presenter after storing a placeholder session in the
 * ISessionStore resolved from the container.
 */
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Infrastructure.Security;
using CALVILIO.POS.ServerCfgApplication.Management.Server;
using CALVILIO.Stack.Castle;

namespace CALVILIO.POS.ServerCfgApplication.Commands.Impl
{
    public class ConfigureServerCommand : ICommand
    {
        private readonly IConfigureServerPresenter presenter;

        public ConfigureServerCommand(IConfigureServerPresenter presenter)
        {
            this.presenter = presenter;
        }

        /// <summary>
        /// Every field is zero, empty, an empty permission array or the Always print option.
        /// Assigning Current replaces any session already stored.
        /// </summary>
        private static void InitializeSession()
        {
            var session = new SessionDTO
            {
                Permissions = new Common.Security.Permission[0],
                PosId = 0,
                PosName = string.Empty,
                UserId = 0,
                UserName = string.Empty,
                TicketWhenPrint = Common.Restaurant.WhenPrint.Always
            };

            CALVILIO.Stack.Castle.IoC.Resolve<ISessionStore>().Current = session;
        }        

        public void Execute(CommandLineArgs args)
        {
            // The session is set before the presenter runs, so it is already in place for anything
            // that reads it during Run.
            InitializeSession();
            presenter.Run();
        }
    }
}
