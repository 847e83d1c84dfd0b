/*
 * Loads one table payment settings file by the request id and returns it mapped to its edit DTO,
 * changing and saving nothing. When this DTO comes back to SaveTablePaymentSettingsHandler, its
 * non-zero Id makes that handler update this same record.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.TablePaymentSettings
{
    public class EditTablePaymentSettingsHandler : AutoCommitMessageHandler<EditTablePaymentSettingsRequest>
    {
        private readonly ISettingsFileRepository repository;
        private readonly IMapper<SettingsFile, SettingsFileForEditionDTO> mapper;

        public EditTablePaymentSettingsHandler(ISettingsFileRepository repository, IMapper<SettingsFile, SettingsFileForEditionDTO> mapper)
        {
			this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(EditTablePaymentSettingsRequest request)
        {
            // No type filter is applied, so any settings file id is loaded, not only files of the
            // table payment type.
            var entity = repository.FindById(request.Id);
            return new EditTablePaymentSettingsResponse
            {
                Data = mapper.Map(entity)
            };
        }
	}
}
