/*
 * Prepares a copy of an existing SmartMenu order settings record for editing. The stored entity is
 * mapped to the edition DTO, its identity is cleared and its name is marked as a copy. Nothing is
 * saved here; the DTO goes back to the client.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SmartMenuOrderSettings
{
    public class DuplicateSmartMenuOrderSettingsHandler(ISmartMenuOrderSettingsRepository repository, IMapper<Domain.Restaurant.SmartMenuOrderSettings, SmartMenuOrderSettingsForEditionDTO> mapper) : AutoCommitMessageHandler<DuplicateSmartMenuOrderSettingsRequest>
    {
        private readonly ISmartMenuOrderSettingsRepository repository = repository;
        private readonly IMapper<Domain.Restaurant.SmartMenuOrderSettings, SmartMenuOrderSettingsForEditionDTO> mapper = mapper;

        protected override AbstractMessage Process(DuplicateSmartMenuOrderSettingsRequest request)
        {
            var current = this.repository.FindById(request.Id);
            var data = mapper.Map(current);

            // Zeroing this Id, and each delivery area's Id below, leaves the copy with no link to
            // the rows of the original.
            data.Id = 0;
            data.Name = data.Name.GetCopyOfText();

            data.DeliveryAreas.Each(d => d.Id = 0);

            return new DuplicateSmartMenuOrderSettingsResponse
            {
                Data = data,
            };
        }
    }
}
