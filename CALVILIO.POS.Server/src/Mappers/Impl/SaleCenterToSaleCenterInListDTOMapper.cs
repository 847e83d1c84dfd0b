/*
 * Turns a sale center into a list row that shows its price list, the pos groups it applies to and
 * the workplace those groups belong to. The workplace name is added to the displayed name only
 * when the stored pos groups span several workplaces.
 */
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;


namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class SaleCenterToSaleCenterInListDTOMapper:IMapper<SaleCenter, SaleCenterInListDTO>
    {
        private readonly IPosGroupRepository posGroupRepository;

        public SaleCenterToSaleCenterInListDTOMapper(IPosGroupRepository posGroupRepository)
        {
            this.posGroupRepository = posGroupRepository;
        }

        public SaleCenterInListDTO Map(SaleCenter source)
        {
            var allPosGroups = posGroupRepository.FindAll().ToArray();
            var posGroups = source.ValidForAllPosGroups ? allPosGroups : source.ValidPosGroups;
            // When the center is valid for all groups, posGroups is every stored group, so this
            // requires all groups in the system to share one workplace id.
            Check.Assert(posGroups.GroupBy(x => x.Workplace.Id).Count() <= 1, "No puede ser que el centro de venta esté asociado a más de un local");
            
            // With no groups, the row gets workplace id 0 and an empty name.
            var workplaceId = posGroups.Any() ? posGroups.First().Workplace.Id : 0;
            var workplaceName = posGroups.Any() ? posGroups.First().Workplace.Name : string.Empty;
            // E.g. workplace "Main" and center "Bar" give "Main/Bar", but FullName uses it only
            // when the center is not valid for all groups.
            var fullName = AreThereManyWorkplaces(allPosGroups) ? string.Format("{0}/{1}", workplaceName, source.Name) : source.Name;

            return new SaleCenterInListDTO
                       {
                           Id = source.Id,
                           Name = source.Name,
                           PriceList = source.DefaultPriceList.Name,
                           PriceListType = source.DefaultPriceList.TicketType,
                           GroupsSummary = source.ValidForAllPosGroups ? Localize.Text(Res.Msg.MSG_ALL_POS_GROUPS) : string.Join(",", posGroups),
                           WorkplaceId = workplaceId,
                           WorkplaceName = workplaceName,
                           FullName = source.ValidForAllPosGroups ? source.Name : fullName,
                           Priority = source.Priority
                       };
        }

        private static bool AreThereManyWorkplaces(PosGroup[] allPosGroups)
        {
            return allPosGroups.Select(x => x.Workplace).Distinct().Count() > 1;
        }
    }
}
