/*
 * Lists every point of sale as list DTOs. The query and the mapping run inside a transaction that
 * is committed before the response is returned.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PointOfSales
{
    public class GetAllPosHandler : AbstractMessageHandler<GetAllPosRequest>
    {
        private readonly IPosRepository repository;
        private readonly IMapper<PosBase, PosInListDTO> mapper;

        public GetAllPosHandler(IPosRepository repository, IMapper<PosBase, PosInListDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(GetAllPosRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                // `Select` is lazy, so no mapping has happened yet at this point.
                var posDTOs = this.repository.FindAll().Select(pos => this.mapper.Map(pos));
                // `ToArray` forces every mapping here, before `Commit` and before the `using`
                // block disposes the transaction. A lazy sequence in the response would be mapped
                // only after the transaction was gone.
                var response = new GetAllPosResponse { All = posDTOs.ToArray() };

                transaction.Commit();

                return response;
            }
        }
    }
}
