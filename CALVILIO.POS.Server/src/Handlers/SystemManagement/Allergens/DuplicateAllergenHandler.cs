/*
 * Prepares an edit form pre-filled from an existing allergen so it can be saved as a new one. The
 * stored allergen is mapped to its edition DTO, then the Id is cleared and the name is replaced
 * with what MarkAsCopy returns for it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Allergens
{
    public class DuplicateAllergenHandler : AutoCommitMessageHandler<DuplicateAllergenRequest>
    {
        private readonly IAllergenRepository repository;
        private readonly IMapper<Allergen, AllergenForEditionDTO> mapper;

        public DuplicateAllergenHandler(IAllergenRepository repository, IMapper<Allergen, AllergenForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(DuplicateAllergenRequest request)
        {
            var allergen = repository.FindById(request.Id);
            var dto = mapper.Map(allergen);
            // With Id 0, SaveAllergenHandler builds a new Allergen instead of loading and
            // overwriting the source record.
            dto.Id = 0;
            // Name here is the translatable name object used by SaveAllergenHandler, not a plain
            // string.
            dto.Name = dto.Name.MarkAsCopy();

            return new DuplicateAllergenResponse { Data = dto };
        }
    }
}
