/*
 * Lists every sale center the repository's FindAll returns and maps each domain SaleCenter to a
 * list DTO. The request's contents are not consulted, so every call yields the same full list.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetSaleCentersHandler : AutoCommitMessageHandler<GetSaleCentersRequest>
    {
        private readonly ISaleCenterRepository repository;
        private readonly IMapper<SaleCenter, Bus.SystemManagement.DTOs.SaleCenterInListDTO> mapper;

        public GetSaleCentersHandler(ISaleCenterRepository repository, IMapper<SaleCenter, Bus.SystemManagement.DTOs.SaleCenterInListDTO> mapper) : base()
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetSaleCentersRequest request)
        {
            // Each entity is mapped one at a time and gathered into an array. The response holds
            // one DTO per repository entry, in the order the repository yields them; an empty
            // repository gives an empty array.
            return new GetSaleCentersResponse
            {
                SaleCenters = repository.FindAll().Select(x => mapper.Map(x)).ToArray()
            };
        }
    }
}
