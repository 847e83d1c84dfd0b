/*
 * Tells the caller whether a SIF settings record is already referenced by Verifactu data, by
 * passing the id from the request to the settings repository and returning its answer as a flag.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Verifactu
{
    public class CheckSifSettingsHasEmittedInvoicesHandler : AbstractMessageHandler<CheckSifSettingsHasEmittedInvoicesRequest>
    {
        readonly ISifSettingsRepository sifSettingsRepository;

        public CheckSifSettingsHasEmittedInvoicesHandler(ISifSettingsRepository sifSettingsRepository)
        {
            this.sifSettingsRepository = sifSettingsRepository;
        }

        /// <summary>
        /// This handler derives from AbstractMessageHandler rather than the auto-committing base
        /// and overrides Handle itself instead of Process.
        /// </summary>
        public override AbstractMessage Handle(CheckSifSettingsHasEmittedInvoicesRequest message)
        {
            return new CheckSifSettingsHasEmittedInvoicesResponse
                       {
                           HasEmittedInvoices = sifSettingsRepository.IsInUseByVerifactuData(message.Data.Id)
                       };
        }
    }
}
