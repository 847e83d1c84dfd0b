/*
 * Returns the Verifactu chains reported by the DAO together with the Verifactu environment taken
 * from the server settings, so the client receives both in one response.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Verifactu.Messages;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Verifactu
{
    public class GetAllVerifactuChainsHandler : AutoCommitMessageHandler<GetAllVerifactuChainRequest>
    {
        IVerifactuDAO verifactuDAO;
        readonly ServerSettings serverSettings;

        public GetAllVerifactuChainsHandler(IObjectPersister<ServerSettings> settingsStore, IVerifactuDAO verifactuDAO)
        {
            this.verifactuDAO = verifactuDAO;
            // Settings are loaded once, when the handler is built, so the environment sent back is
            // the one stored at construction; a later change to the stored settings is not seen by
            // this instance.
            this.serverSettings = settingsStore.Load();
        }

        protected override AbstractMessage Process(GetAllVerifactuChainRequest request)
        {
            var verifactuDtoDdtos = verifactuDAO.GetAllChains().ToArray();

            return new GetAllVerifactuChainResponse
                       {
                           All = verifactuDtoDdtos,
                           Environment = serverSettings.VerifactuEnvironment
                       };
        }
    }
}
