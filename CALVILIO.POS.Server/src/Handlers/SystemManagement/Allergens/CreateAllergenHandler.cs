/*
 * Builds the edit form for a new allergen by mapping a freshly constructed Allergen to
 * AllergenForEditionDTO; no repository is involved and nothing is stored.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Allergens
{
    public class CreateAllergenHandler : AutoCommitMessageHandler<CreateAllergenRequest>
    {
        private readonly IMapper<Allergen, AllergenForEditionDTO> mapper;

        public CreateAllergenHandler(IMapper<Allergen, AllergenForEditionDTO> mapper)
        {
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(CreateAllergenRequest request)
        {
            // If a new Allergen's Id is 0, SaveAllergenHandler creates a record rather than
            // updating one when this DTO is sent back to be saved.
            var dto = mapper.Map(new Allergen());
            return new CreateAllergenResponse { Data = dto };
        }
    }
}
