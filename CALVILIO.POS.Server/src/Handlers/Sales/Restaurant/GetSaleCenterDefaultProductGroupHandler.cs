/*
 * Looks up a sale center by id and reports its default product group. The response carries a
 * presence flag and, when a group is set, that group mapped to a sale DTO.
 */
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
    public class GetSaleCenterDefaultProductGroupHandler : AutoCommitMessageHandler<GetSaleCenterDefaultProductGroupRequest>
    {
        private readonly ISaleCenterRepository repository;
        private readonly IMapper<IProductGroup, ProductGroupForSaleDTO> mapper;

        public GetSaleCenterDefaultProductGroupHandler(ISaleCenterRepository repository, IMapper<IProductGroup, ProductGroupForSaleDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetSaleCenterDefaultProductGroupRequest request)
        {
            var domain = repository.FindById(request.SaleCenterId);
            return new GetSaleCenterDefaultProductGroupResponse
            {
                HasDefaultProductGroup = domain.DefaultProductGroup != null,
                DefaultProductGroup = domain.DefaultProductGroup == null ? null : mapper.Map(domain.DefaultProductGroup)
            };
        }
    }
}
