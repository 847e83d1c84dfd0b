/*
 * Returns every point of sale whose `IsSlave` flag is false, mapped to list DTOs. Unlike most
 * handlers here it opens no transaction of its own.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PointOfSales
{
    public class GetAllMasterPosHandler : AbstractMessageHandler<GetAllMasterPosRequest>
    {
        private readonly IPosRepository repository;
        private readonly IMapper<PosBase, PosInListDTO> mapper;

        public GetAllMasterPosHandler(IPosRepository repository, IMapper<PosBase, PosInListDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(GetAllMasterPosRequest message)
        {
            // The `Where` is deferred. Filtering and mapping both run when `ToArray` builds the
            // response below.
            var masters = this.repository.FindAll().Where(x => !x.IsSlave);

            return new GetAllMasterPosResponse
            {
                AllMasterPos = masters.Select(this.mapper.Map).ToArray()
            };
        }
    }
}
