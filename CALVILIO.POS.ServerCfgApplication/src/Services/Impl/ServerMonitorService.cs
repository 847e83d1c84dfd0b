/*
 * Builds a status snapshot of the local server in two stages. First the local server state and
 * backup state are read. Only when that shows the server started is a license-container request
 * sent through the local proxy, and its outcome then overwrites the state text and the running
 * flag. IO errors and proxy failures are written into the model as messages rather than thrown.
 */
using System;
using System.IO;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Bus.Licensing.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.ServerCfgApplication.Management.Monitor;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.ServerCfgApplication.Services.Impl
{
    public class ServerMonitorService : IServerMonitorService
    {
        private readonly ILocalServerProxy localServerProxy;
        private readonly ISystemEnvironment environment;
        private readonly IMessageFactory factory;
        private readonly IServerState serverState;
        private readonly IBackupState backupState;

        public ServerMonitorService(ILocalServerProxy localServerProxy, IMessageFactory factory, IServerState serverState, IBackupState backupState, ISystemEnvironment environment)
        {
            this.localServerProxy = localServerProxy;
            this.environment = environment;
            this.backupState = backupState;
            this.serverState = serverState;
            this.factory = factory;
        }

        public ServerMonitorModel GetStatus()
        {
            ServerMonitorModel model = new ServerMonitorModel
            {
                ApplicationVersion = environment.ApplicationVersion
            };

            // A false result skips the remote check, so the model keeps the local state text and a
            // false running flag.
            if (CheckInitializationState(model))
                CheckServerState(model);

            return model;
        }

        protected internal virtual bool CheckInitializationState(ServerMonitorModel model)
        {
            try
            {
                // An IOException from the server state sets the state text to its message and the
                // flag to false, and BackupState then stays unset; other exception types leave
                // GetStatus.
                model.ServerState = serverState.GetMessage();
                model.ServerIsRunning = serverState.IsStarted();
                model.BackupState = GetBackupState();
            }
            catch (IOException e)
            {
                model.ServerState = e.Message;
                model.ServerIsRunning = false;
            }

            return model.ServerIsRunning;
        }

        private string GetBackupState()
        {
            try
            {
                return backupState.GetLastReport();
            }
            catch (IOException e)
            {
                // Backup read errors become the report text, so they never reach the catch in
                // CheckInitializationState.
                return e.Message;
            }
        }

        protected internal virtual void CheckServerState(ServerMonitorModel model)
        {
            try
            {
                GetLicenseContainerRequest request = factory.Create<GetLicenseContainerRequest>();

                // The reply is discarded: a completed round trip is enough to count the server as
                // running.
                localServerProxy.Process(request);
                model.ServerState = Localize.Text(Res.Msg.MSG_SERVER_STATE_SERVER_OK);
                model.ServerIsRunning = true;
            }
            catch (Exception ex)
            {
                // Any exception here marks the server not running, even though the local state
                // reported it as started.
                model.ServerState = Localize.Text(Res.Msg.MSG_SERVER_STATE_SERVER_ERROR, ex.Message);
                model.ServerIsRunning = false;
            }
        }
    }
}
