/*
 * Answers a request for the enabled modules by loading the stored server settings on every call
 * and returning, as an array, the modules those settings report as enabled. Nothing is cached
 * between requests, so a change saved to the settings store shows up in the next response.
 */
using System.Linq;
using CALVILIO.POS.Bus.Licensing.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.Licensing
{
    /// <summary>
    /// Handler for <see cref="GetEnabledModulesRequest"/>.
    /// </summary>
    public class GetEnabledModulesHandler : AutoCommitMessageHandler<GetEnabledModulesRequest>
    {
        private readonly IObjectPersister<ServerSettings> serverSettingsStore = null;

        /// <summary>
        /// Creates a new handler for <see cref="GetEnabledModulesRequest"/>.
        /// </summary>
        /// <param name="serverSettingsStore"></param>
        public GetEnabledModulesHandler(IObjectPersister<ServerSettings> serverSettingsStore)
        {
            this.serverSettingsStore = serverSettingsStore;
        }

        protected override AbstractMessage Process(GetEnabledModulesRequest request)
        {
            // Reading the settings here rather than in the constructor means each request sees the
            // latest persisted state.
            ServerSettings settings = this.serverSettingsStore.Load();

            GetEnabledModulesResponse response = new GetEnabledModulesResponse();
            response.Modules = settings.GetEnabledModules().ToArray();

            return response;
        }
    }
}
