/*
 * Prepares an edit form for a copy of an existing serie. The original is loaded and mapped, then
 * the DTO is reset so it describes a new serie. Nothing is stored.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Series
{
  public class DuplicateSerieHandler : AutoCommitMessageHandler<DuplicateSerieRequest>
  {
    private readonly ISerieRepository repository;
    private readonly IMapper<Serie, SerieForEditionDTO> mapper;

    public DuplicateSerieHandler(ISerieRepository repository, IMapper<Serie, SerieForEditionDTO> mapper)
    {
      this.repository = repository;
      this.mapper = mapper;
    }

    protected override Bus.Common.Messages.AbstractMessage Process(DuplicateSerieRequest request)
    {
      var serie = repository.FindById(request.Id);
      var dto = mapper.Map(serie);
      // SaveSerieHandler.GetSerie treats Id 0 as a new Serie, so saving this DTO creates a second
      // serie and leaves the original unchanged.
      dto.Id = 0;
      dto.Name = dto.Name.GetCopyOfText();
      // The copy's numbering starts at 1 and it is marked not in use, regardless of the original's
      // counter.
      dto.NewNextNumber = 1;
      dto.IsInUse = false;

      return new DuplicateSerieResponse { Data = dto };
    }
  }
}
