/*
 * Returns every scale counter the repository holds as one array, each mapped to the lighter list
 * DTO. An empty repository yields an empty array.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.ScaleSystem;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ScaleCounters
{
  public class GetAllScaleCounterHandler : AutoCommitMessageHandler<GetAllScaleCounterRequest>
  {
    private readonly IScaleCounterRepository repository;
    private readonly IMapper<ScaleCounter, ScaleCounterInListDTO> mapper;

    public GetAllScaleCounterHandler(IScaleCounterRepository repository, IMapper<ScaleCounter, ScaleCounterInListDTO> mapper)
    {
      this.repository = repository;
      this.mapper = mapper;
    }

    protected override Bus.Common.Messages.AbstractMessage Process(GetAllScaleCounterRequest request)
    {
      // ToArray runs the mapping now, inside Process, instead of deferring it until the response
      // is read.
      return new GetAllScaleCounterResponse { All = repository.FindAll().Select(prices => mapper.Map(prices)).ToArray() };
    }
  }
}
