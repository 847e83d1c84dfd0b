/*
 * Converts a scale configuration into its DTO, handing the serial-port settings to the injected
 * port mapper and copying the enabled flag as ScaleEnabled.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Domain.Restaurant;


namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class ScaleConfigurationToScaleConfigurationDTOMapper : IMapper<ScaleConfiguration, ScaleConfigurationDTO>
    {
        private readonly IMapper<SerialPortConfiguration, SerialPortConfigurationDTO> mapper;

        public ScaleConfigurationToScaleConfigurationDTOMapper(IMapper<SerialPortConfiguration, SerialPortConfigurationDTO> mapper)
        {
            this.mapper = mapper;
        }

        public ScaleConfigurationDTO Map(ScaleConfiguration source)
        {
            return new ScaleConfigurationDTO()
                       {
                           PortConfig = mapper.Map(source.PortConfig),
                           ScaleEnabled = source.Enabled
                       };
        }
    }
}
