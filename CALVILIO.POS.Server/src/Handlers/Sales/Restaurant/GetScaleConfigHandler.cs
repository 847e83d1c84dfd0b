/*
 * Returns the scale configuration of the POS that sent the request. It yields an empty,
 * default-constructed config when the POS does not resolve to a restaurant POS or when its scale
 * is disabled. Otherwise it returns the mapped scale settings.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
    public class GetScaleConfigHandler : AutoCommitMessageHandler<GetScaleConfigRequest>
    {
        private readonly IPosRepository posRepository;
        private readonly IMapper<Domain.Restaurant.ScaleConfiguration, ScaleConfigurationDTO> mapper;

        public GetScaleConfigHandler(IPosRepository posRepository, IMapper<Domain.Restaurant.ScaleConfiguration, ScaleConfigurationDTO> mapper)
        {
            this.posRepository = posRepository;
            this.mapper = mapper;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(GetScaleConfigRequest request)
        {
            // As<Domain.Restaurant.Pos>() gives the restaurant view of this POS, which is null
            // when there is none. That case is handled next.
            var pos = posRepository.FindById(request.Sender.PosId.Value).As<Domain.Restaurant.Pos>();
            // A missing restaurant POS gives an empty config rather than an error.
            if (pos == null)
            {
                return new GetScaleConfigResponse 
                { 
                    Config = new ScaleConfigurationDTO()
                };
            }

            // A disabled scale gives the same empty config, so callers cannot tell it apart from a
            // missing restaurant POS.
            if (!pos.Scale.Enabled)
            {
                return new GetScaleConfigResponse 
                { 
                    Config = new ScaleConfigurationDTO()
                };
            }

            // Only an enabled scale reaches the mapper.
            return new GetScaleConfigResponse
            {
                Config = mapper.Map(pos.Scale)
            };
        }
    }
}
