/*
 * Lists every preparation order as PreparationOrderInListDTO rows, mapping each entity through the
 * injected list mapper.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PreparationOrders
{
    public class GetAllPreparationOrdersHandler(IPreparationOrderRepository repository, IMapper<PreparationOrder, PreparationOrderInListDTO> mapper) : AutoCommitMessageHandler<GetAllPreparationOrdersRequest>
    {
        private readonly IPreparationOrderRepository repository = repository;
        private readonly IMapper<PreparationOrder, PreparationOrderInListDTO> mapper = mapper;

        protected override AbstractMessage Process(GetAllPreparationOrdersRequest request)
        {
            // Select is deferred, so neither the repository query nor the mapper runs until
            // ToArray below.
            IEnumerable<PreparationOrderInListDTO> dtos = repository.FindAll().Select(preparationType =>
            {
                return mapper.Map(preparationType);
            });

            // ToArray materialises the rows inside Process, so the response carries a fixed array,
            // which is empty when there are no orders.
            return new GetAllPreparationOrdersResponse { All = dtos.ToArray() };
        }
    }
}
