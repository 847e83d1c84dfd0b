/*
 * Lists allergens. Every allergen that FindAll returns is mapped to the lighter AllergenInListDTO
 * and sent back as an array, with no filtering or sorting here.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Catalogue;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Allergens
{
    public class GetAllAllergensHandler : AutoCommitMessageHandler<GetAllAllergensRequest>
    {
        private readonly IAllergenRepository repository;
        private readonly IMapper<Allergen, AllergenInListDTO> mapper;

        public GetAllAllergensHandler(IAllergenRepository repository, IMapper<Allergen, AllergenInListDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetAllAllergensRequest request)
        {
            var response = new GetAllAllergensResponse();

            // The mapper is passed as a method group, and ToArray runs the mapping right away, so
            // the response holds built DTOs rather than a lazy query.
            response.All = repository.FindAll().Select(mapper.Map).ToArray();

            return response;
        }
    }
}
