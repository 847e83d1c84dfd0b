/*
 * Builds the blank edit form for a new scale counter by mapping a fresh, unsaved ScaleCounter into
 * the edition DTO. The counter has an empty name and a new Workplace. No repository is read.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.ScaleSystem;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ScaleCounters
{
  public class CreateScaleCounterHandler : AutoCommitMessageHandler<CreateScaleCounterRequest>
  {
    private readonly IMapper<ScaleCounter, ScaleCounterForEditionDTO> mapper;

    public CreateScaleCounterHandler(IMapper<ScaleCounter, ScaleCounterForEditionDTO> mapper)
    {
      this.mapper = mapper;
    }

    protected override Bus.Common.Messages.AbstractMessage Process(CreateScaleCounterRequest request)
    {
      return new CreateScaleCounterResponse { Data = mapper.Map(new ScaleCounter(string.Empty, new Workplace())) };
    }
  }
}
