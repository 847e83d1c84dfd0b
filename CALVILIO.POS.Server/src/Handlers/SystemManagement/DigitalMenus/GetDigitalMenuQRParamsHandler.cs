/*
 * Collects in one response everything a client needs to build digital menu QR codes: all
 * workplaces, sale centers and digital menus as DTOs, the SmartMenu center from the server
 * settings, and every DigitalMenuMode value. Each repository is read through the mapper for its
 * own entity type, and nothing is written.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Handlers.Common;
using System;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DigitalMenus
{
    public class GetDigitalMenuQRParamsHandler : AutoCommitMessageHandler<GetDigitalMenuQRParamsRequest>
    {
        private readonly ISaleCenterRepository saleCenterRepository;
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly IDigitalMenuRepository digitalMenuRepository;
        private readonly IMapper<SaleCenter, SaleCenterInListDTO> saleCenterMapper;
        private readonly IMapper<DigitalMenu, DigitalMenuInListDTO> digitalMenuMapper;
        private readonly IMapper<Workplace, WorkplaceForQRDTO> workplaceMapper;
        /// <summary>
        /// The settings are loaded inside Process on each request, not once in the constructor.
        /// </summary>
        private readonly IObjectPersister<ServerSettings> settingsStore;

        public GetDigitalMenuQRParamsHandler(ISaleCenterRepository saleCenterRepository, IWorkplaceRepository workplaceRepository, IDigitalMenuRepository digitalMenuRepository,
            IMapper<SaleCenter, SaleCenterInListDTO> saleCenterMapper,
            IMapper<DigitalMenu, DigitalMenuInListDTO> digitalMenuMapper,
            IMapper<Workplace, WorkplaceForQRDTO> workplaceMapper,
            IObjectPersister<ServerSettings> settingsStore)
        {
            this.saleCenterRepository = saleCenterRepository;
            this.workplaceRepository = workplaceRepository;
            this.digitalMenuRepository = digitalMenuRepository;
            this.saleCenterMapper = saleCenterMapper;
            this.digitalMenuMapper = digitalMenuMapper;
            this.workplaceMapper = workplaceMapper;
            this.settingsStore = settingsStore;
        }

        protected override AbstractMessage Process(GetDigitalMenuQRParamsRequest request)
        {
            // Each list is materialized with ToArray, so the response holds fixed data rather than
            // deferred queries over the repositories. No list is sorted, so items come in whatever
            // order FindAll returns. Enum.GetValues returns an array of the enum's own type,
            // ordered by underlying value, which is why the direct cast to DigitalMenuMode[]
            // works.
            return new GetDigitalMenuQRParamsResponse
            {
                Workplaces = workplaceRepository.FindAll().Select(workplaceMapper.Map).ToArray(),
                SaleCenters = saleCenterRepository.FindAll().Select(saleCenterMapper.Map).ToArray(),
                DigitalMenus = digitalMenuRepository.FindAll().Select(digitalMenuMapper.Map).ToArray(),
                SmartMenuCenter = this.settingsStore.Load().SmartMenuCenter,
                DigitalMenuModes = (DigitalMenuMode[])Enum.GetValues(typeof(DigitalMenuMode))

            };
        }
    }
}
