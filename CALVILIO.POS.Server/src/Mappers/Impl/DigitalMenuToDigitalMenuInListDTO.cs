/*
 * Builds the list row for a digital menu from its id, name, global id and three price lists. The
 * price lists pass through the injected price-list mapper, and the smart-menu URL comes from
 * server settings loaded on each call. A link-validity flag compares the menu's stored owner
 * machine id with the id generated for the machine running this code.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class DigitalMenuToDigitalMenuInListDTO : IMapper<DigitalMenu, DigitalMenuInListDTO>
    {
        private readonly IObjectPersister<ServerSettings>              settingsStore;
        /// <summary>
        /// Called once per mapped menu; its result decides HasValidLink.
        /// </summary>
        private readonly IMachineIdGenerator                           machineIdGenerator;
        private readonly IMapper<Domain.Restaurant.PriceList, PriceListInListDTO> priceListMapper;

        public DigitalMenuToDigitalMenuInListDTO(IObjectPersister<ServerSettings> settingsStore,
                                                 IMachineIdGenerator machineIdGenerator,
                                                 IMapper<Domain.Restaurant.PriceList, PriceListInListDTO> priceListMapper)
        {
            this.settingsStore = settingsStore;
            this.machineIdGenerator = machineIdGenerator;
            this.priceListMapper = priceListMapper;
        }

        /// <summary>
        /// Builds the list row for a digital menu; the server settings are loaded on every call.
        /// </summary>
        public DigitalMenuInListDTO Map(DigitalMenu source)
        {
            var ss = settingsStore.Load();

            // HasValidLink holds only when the stored owner id equals the id generated here. A
            // menu whose OwnerMachineId was recorded on another machine shows false. The
            // SmartMenuUrl is built from the GlobalId, which the row also carries.
            return new DigitalMenuInListDTO
                   {
                       Id           = source.Id,
                       Name         = source.Name,
                       PriceList = priceListMapper.Map(source.PriceList),
                       AdditionalPriceList1 = priceListMapper.Map(source.AdditionalPriceList1),
                       AdditionalPriceList2 = priceListMapper.Map(source.AdditionalPriceList2),
                       SmartMenuUrl = ss.GetSmartMenuUrl(source.GlobalId),
                       HasLicense   = false,
                       HasValidLink = (source.OwnerMachineId == machineIdGenerator.Generate()),
                       GlobalId     = source.GlobalId
                   };
        }
    }
}
