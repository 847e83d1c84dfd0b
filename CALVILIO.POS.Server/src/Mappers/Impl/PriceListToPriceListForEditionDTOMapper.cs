/*
 * Builds the edit-screen DTO for a price list. The name is loaded through the translatable string
 * DAO under a key built from the list id, with the stored name passed alongside. The DTO offers
 * every TicketType enum value and every POS group from the repository as choices, next to the
 * list's current ticket type and valid groups. Both group arrays go through the same POS group
 * mapper.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Localization;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PriceListToPriceListForEditionDTOMapper: IMapper<PriceList, PriceListForEditionDTO>
    {
        private readonly IPosGroupRepository posGroupRepository;
        private readonly IMapper<PosGroup, PosGroupInListDTO> posGroupMapper;
        private readonly ITranslatableStringDAO translatableStringDAO;

        public PriceListToPriceListForEditionDTOMapper(IMapper<PosGroup, PosGroupInListDTO> posGroupMapper, IPosGroupRepository posGroupRepository, ITranslatableStringDAO translatableStringDAO)
        {
            this.posGroupMapper = posGroupMapper;
            this.posGroupRepository = posGroupRepository;
            this.translatableStringDAO = translatableStringDAO;
        }


        public PriceListForEditionDTO Map(PriceList source)
        {
            // ExistingTicketTypes holds all values Enum.GetValues returns for TicketType. The POS
            // group repository is queried on every call, and ValidPosGroups and ExistingPosGroups
            // use posGroupMapper.Map as a method group.
            return new PriceListForEditionDTO
                       {
                           Id = source.Id,
                           Name = translatableStringDAO.Load(DBTranslationKeys.PriceListName(source.Id), source.Name),
                           ExistingTicketTypes = (TicketType[])TicketType.GetValues(typeof (TicketType)),
                           TicketType = source.TicketType,
                           ValidForAllPosGroups = source.ValidForAllPosGroups,
                           ValidPosGroups = source.ValidPosGroups.Select(posGroupMapper.Map).ToArray(),
                           ExistingPosGroups = posGroupRepository.FindAll().Select(posGroupMapper.Map).ToArray(),
                       };
        }
    }
}
