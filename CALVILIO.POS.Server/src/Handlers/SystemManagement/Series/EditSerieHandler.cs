/*
 * Loads one serie by the request's Id and returns it mapped to the edition DTO for the edit form.
 * Nothing is modified.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Series
{
  public class EditSerieHandler : AutoCommitMessageHandler<EditSerieRequest>
  {
    private readonly ISerieRepository repository;
    private readonly IMapper<Serie, SerieForEditionDTO> mapper;

    public EditSerieHandler(ISerieRepository repository, IMapper<Serie, SerieForEditionDTO> mapper)
    {
      this.repository = repository;
      this.mapper = mapper;
    }

    protected override Bus.Common.Messages.AbstractMessage Process(EditSerieRequest request)
    {
      var serie = repository.FindById(request.Id);
      // This is the same DTO shape that the create and duplicate handlers return and that
      // SaveSerieHandler accepts.
      return new EditSerieResponse { Data = mapper.Map(serie) };
    }
  }
}
