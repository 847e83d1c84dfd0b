/*
 * Answers whether one SIF settings record may be deleted. The request's Id is loaded through the
 * repository, and the repository's CanDelete rule decides; the boolean comes back in CanBeDeleted.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Handlers.SifSetting
{
    public class CanDeleteSifSettingsHandler : AutoCommitMessageHandler<CanDeleteSifSettingsRequest>
    {
        private readonly ISifSettingsRepository repository;

        public CanDeleteSifSettingsHandler(ISifSettingsRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(CanDeleteSifSettingsRequest request)
        {
            // The entity is looked up first because CanDelete takes the entity, not its Id.
            var sifSetting = repository.FindById(request.Id);

            return new CanDeleteSifSettingsResponse
            {
                CanBeDeleted = repository.CanDelete(sifSetting)
            };
        }
    }
}
