/*
 * Produces an unsaved copy of a table payment settings file for editing. The stored file is loaded
 * and mapped to its edit DTO, and then the DTO's identity and name are changed before it is
 * returned. Nothing is written to the repository here.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.TablePaymentSettings
{
    public class DuplicateTablePaymentSettingsHandler : AutoCommitMessageHandler<DuplicateTablePaymentSettingsRequest>
    {
        private readonly ISettingsFileRepository repository;
        private readonly IMapper<Domain.Restaurant.SettingsFile, SettingsFileForEditionDTO> mapper;

        public DuplicateTablePaymentSettingsHandler(ISettingsFileRepository repository, IMapper<Domain.Restaurant.SettingsFile, SettingsFileForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(DuplicateTablePaymentSettingsRequest request)
        {
            var taxType = repository.FindById(request.Id);
            var dto = mapper.Map(taxType);
            // SaveTablePaymentSettingsHandler treats dto.Id == 0 as new. With the Id cleared, a
            // later save creates a separate SettingsFile instead of loading and overwriting the
            // source.
            dto.Id = 0;
            // Only the name is rewritten, through the GetCopyOfText extension. Type and content
            // stay as mapped from the source file.
            dto.Name = dto.Name.GetCopyOfText();
            return new DuplicateTablePaymentSettingsResponse { Data = dto };
        }
    }
}
