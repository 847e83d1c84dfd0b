/*
 * Prepares an edit form for a copy of an existing scale counter. It loads the original inside its
 * own transaction, maps it to the edition DTO, then clears the Id and marks the name as a copy.
 * Nothing is stored.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.ScaleSystem;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ScaleCounters
{
  public class DuplicateScaleCounterHandler : AbstractMessageHandler<DuplicateScaleCounterRequest>
  {
    private readonly IScaleCounterRepository repository;
    private readonly IMapper<ScaleCounter, ScaleCounterForEditionDTO> mapper;

    public DuplicateScaleCounterHandler(IScaleCounterRepository repository, IMapper<ScaleCounter, ScaleCounterForEditionDTO> mapper)
    {
      this.repository = repository;
      this.mapper = mapper;
    }

    public override Bus.Common.Messages.AbstractMessage Handle(DuplicateScaleCounterRequest message)
    {
      // This handler derives from AbstractMessageHandler rather than the auto-commit base, so it
      // opens and ends the transaction itself.
      using (var tx = UnitOfWork.Current.BeginTransaction())
      {
        var scaleCounter = repository.FindById(message.Id);
        var dto = mapper.Map(scaleCounter);

        // Clearing the Id detaches the returned DTO from the record it was read from.
        dto.Id = 0;
        dto.Name = dto.Name.GetCopyOfText();

        // The transaction only served the read. Rolling it back keeps anything touched during the
        // lookup from being committed.
        tx.Rollback();

        return new DuplicateScaleCounterResponse { Data = dto };
      }
    }
  }
}
