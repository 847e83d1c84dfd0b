/*
 * Answers a series request by loading the pos by id, going from its group to its workplace and
 * asking that workplace's serie provider for all its series. Only series whose training flag
 * equals the request's training mode are kept, and each one is mapped to a DTO for the response.
 */
using System.Linq;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Handlers;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages; using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
    /// <summary>
    /// Lists the document series of the workplace that owns the requested pos.
    /// </summary>
    public class GetSeriesHandler : AutoCommitMessageHandler<GetSeriesRequest>
    {
        private readonly IPosRepository posRepository;
        private readonly IMapper<Serie, SerieDTO> mapper;

        public GetSeriesHandler(IMapper<Serie, SerieDTO> mapper, IPosRepository posRepository) 
        {
            this.mapper = mapper;
            this.posRepository = posRepository;
        }

        protected override AbstractMessage Process(GetSeriesRequest request)
        {
            // The pos id must match a stored pos, because its group and workplace are read
            // straight away.
            var pos = posRepository.FindById(request.PosId);
            return new GetSeriesResponse
            {
                Series = pos.Group.Workplace.GetSerieProvider().GetAll()
                    .Where(x => x.IsForTraining == request.IsTrainingMode)
                    .Select(x => mapper.Map(x)).ToArray()
            };
        }
    }
}
