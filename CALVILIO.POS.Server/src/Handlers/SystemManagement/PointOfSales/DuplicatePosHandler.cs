/*
 * Builds a prefilled edition form for copying an existing point of sale, and saves nothing. Inside
 * a transaction it collects every POS that is not a slave as list DTOs. It then loads the source
 * POS, maps it, clears its id, derives a copy name with `GetCopyOfText`, and attaches the master
 * list. The transaction is rolled back at the end, so nothing done on this path is committed.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PointOfSales
{
    public class DuplicatePosHandler : AbstractMessageHandler<DuplicatePosRequest>
    {
        private readonly IPosRepository repository;
        private readonly IMapper<PosBase, PosForEditionDTO> mapper;
        private readonly IMapper<PosBase, PosInListDTO> inListMapper;

        public DuplicatePosHandler(IPosRepository repository,
                                   IMapper<PosBase, PosForEditionDTO> mapper,
                                   IMapper<PosBase, PosInListDTO> inListMapper)
        {
            this.repository = repository;
            this.mapper = mapper;
            this.inListMapper = inListMapper;
        }

        public override AbstractMessage Handle(DuplicatePosRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                // `ToArray` runs the filter and the mapping right away, while the transaction is
                // open. This is the same non-slave filter used by `GetAllMasterPosHandler`.
                PosInListDTO[] masters = repository.FindAll()
                                                       .Where(x => !x.IsSlave)
                                                       .Select(this.inListMapper.Map)
                                                       .ToArray();

                PosBase pos = this.repository.FindById(message.Id);
                PosForEditionDTO dto = this.mapper.Map(pos);
                // Setting `Id` to 0 removes the source's identity from the DTO, so the DTO no
                // longer points at the original record.
                dto.Id = 0;
                dto.Name = dto.Name.GetCopyOfText();
                // The master list comes back with the form, so the caller gets the candidate
                // masters without a second request.
                dto.ExistingMasters = masters;

                // Rollback rather than `Commit`: anything changed inside the transaction while
                // building the copy is discarded.
                transaction.Rollback();

                return new DuplicatePosResponse
                {
                    Data = dto
                };
            }
        }
    }
}
