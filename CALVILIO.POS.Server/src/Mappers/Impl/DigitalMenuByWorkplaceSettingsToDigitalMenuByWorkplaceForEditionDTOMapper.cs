/*
 * Builds the editing DTO for a workplace's digital menu settings. The stored global ids are
 * resolved to entities through the digital menu and workplace repositories, and each entity is
 * passed to its list mapper. Additional info is copied as is.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class DigitalMenuByWorkplaceSettingsToDigitalMenuByWorkplaceForEditionDTOMapper :
        IMapper<DigitalMenuByWorkplaceSettings, DigitalMenuByWorkplaceSettingsForEditionDTO>
    {
        private readonly IDigitalMenuRepository digitalMenuRepository;

        private readonly IMapper<DigitalMenu,
            DigitalMenuInListDTO> digitalMenuMapper;

        private readonly IWorkplaceRepository workplaceRepository;
        private readonly IMapper<Workplace, WorkplaceInListDTO> workplaceMapper;

        public DigitalMenuByWorkplaceSettingsToDigitalMenuByWorkplaceForEditionDTOMapper(
            IDigitalMenuRepository digitalMenuRepository,
            IMapper<DigitalMenu, DigitalMenuInListDTO> digitalMenuMapper,
            IWorkplaceRepository workplaceRepository,
            IMapper<Workplace, WorkplaceInListDTO> workplaceMapper)
        {
            this.digitalMenuRepository = digitalMenuRepository;
            this.digitalMenuMapper = digitalMenuMapper;
            this.workplaceRepository = workplaceRepository;
            this.workplaceMapper = workplaceMapper;
        }

        /// <summary>
        /// An unknown digital menu global id falls back to a new empty DigitalMenu, so the menu
        /// mapper always receives an object. The workplace lookup has no such fallback, and its
        /// result goes to the workplace mapper exactly as the repository returns it.
        /// </summary>
        public DigitalMenuByWorkplaceSettingsForEditionDTO Map(DigitalMenuByWorkplaceSettings source)
        {
            return new DigitalMenuByWorkplaceSettingsForEditionDTO
            {
                AdditionalInfo = source.AdditionalInfo,
                DigitalMenu = digitalMenuMapper.Map(digitalMenuRepository.FindByGlobalId(source.DigitalMenuGlobalId) ??
                                                    new DigitalMenu()),
                Workplace = workplaceMapper.Map(workplaceRepository.FindByGlobalId(source.WorkplaceGlobalId))
            };
        }
    }
}
