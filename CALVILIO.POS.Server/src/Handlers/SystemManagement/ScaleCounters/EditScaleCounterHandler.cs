/*
 * Loads one scale counter by the request's Id and returns it mapped to the edition DTO for the
 * edit form. The base class commits the unit of work, and nothing is changed here.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.ScaleSystem;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ScaleCounters
{
  public class EditScaleCounterHandler : AutoCommitMessageHandler<EditScaleCounterRequest>
  {
    private readonly IScaleCounterRepository repository;
    private readonly IMapper<ScaleCounter, ScaleCounterForEditionDTO> mapper;

    public EditScaleCounterHandler(IScaleCounterRepository repository, IMapper<ScaleCounter, ScaleCounterForEditionDTO> mapper)
    {
      this.repository = repository;
      this.mapper = mapper;
    }

    protected override Bus.Common.Messages.AbstractMessage Process(EditScaleCounterRequest request)
    {
      // The result for an unknown Id depends on the repository's FindById, and the mapper receives
      // that result as is.
      var scaleCounter = repository.FindById(request.Id);
      var dto = mapper.Map(scaleCounter);
      return new EditScaleCounterResponse { Data = dto };
    }
  }
}
