/*
 * Returns the series shown in the management list. It reads all series, drops those flagged
 * IsForTraining, and maps the rest to list DTOs.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Restaurant;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Series
{
  public class GetAllSeriesHandler : AutoCommitMessageHandler<GetAllSeriesRequest>
  {
    private readonly IMapper<Serie, SerieInListDTO> mapper;
    private readonly ISerieRepository serieRepository;

    public GetAllSeriesHandler(IMapper<Serie, SerieInListDTO> mapper, ISerieRepository serieRepository)
    {
      this.mapper = mapper;
      this.serieRepository = serieRepository;
    }

    protected override Bus.Common.Messages.AbstractMessage Process(GetAllSeriesRequest request)
    {
      var series = serieRepository.FindAll();
      // Despite the variable name, this sequence holds only series whose IsForTraining is false.
      var serieForTraining = series.Where(serie => !serie.IsForTraining);
      var resultList = serieForTraining.Select(serie => mapper.Map(serie));
      // The filter and the mapping are both deferred until ToArray builds the response array.
      return new GetAllSeriesResponse { All = resultList.ToArray() };
    }
  }
}
