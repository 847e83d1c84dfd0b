/*
 * Returns every stored internal customer, each mapped to the InternalCustomerInListDTO form for
 * display in a list.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.InternalCustomer
{
    public class GetAllInternalCustomersHandler : AutoCommitMessageHandler<GetAllInternalCustomersRequest>
    {
        private readonly IInternalCustomerRepository repository;
        private readonly IMapper<Domain.Restaurant.InternalCustomer, InternalCustomerInListDTO> mapper;

        public GetAllInternalCustomersHandler(IInternalCustomerRepository repository,
                                              IMapper<Domain.Restaurant.InternalCustomer, InternalCustomerInListDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetAllInternalCustomersRequest request)
        {
            // No filter or paging is applied: FindAll feeds every entity through the mapper, and
            // ToArray runs the whole query before the response is built, so an empty repository
            // gives an empty array.
            return new GetAllInternalCustomersResponse()
            {
                All = repository.FindAll().Select(mapper.Map).ToArray()
            };
        }
    }
}
