/*
 * Loads one allergen by the request's Id and returns it mapped to AllergenForEditionDTO for
 * editing.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Allergens
{
    public class EditAllergenHandler : AutoCommitMessageHandler<EditAllergenRequest>
    {
        private readonly IAllergenRepository repository;
        private readonly IMapper<Allergen, AllergenForEditionDTO> mapper;

        public EditAllergenHandler(IAllergenRepository repository, IMapper<Allergen, AllergenForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(EditAllergenRequest request)
        {
            var allergen = repository.FindById(request.Id);
            // Unlike DuplicateAllergenHandler, the Id is kept, so saving this DTO makes
            // SaveAllergenHandler load and update this same record.
            return new EditAllergenResponse { Data = mapper.Map(allergen) };
        }
    }
}
