/*
 * Flattens a document series into a list row with its next number, whether it is in use, and which
 * workplace or warehouse holds it. Map loads all workplaces and warehouses once and passes them to
 * both helpers. The series' document type picks the side: purchase series are looked up among
 * warehouses, and every other type among workplaces.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class SerieToSerieInListDTOMapper : IMapper<Serie, SerieInListDTO>
    {
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly IWarehouseRepository warehouseRepository;
        
        public SerieToSerieInListDTOMapper(IWorkplaceRepository workplaceRepository, IWarehouseRepository warehouseRepository)
        {
            this.workplaceRepository = workplaceRepository;
            this.warehouseRepository = warehouseRepository;
        }

        public SerieInListDTO Map(Serie source)
        {
            // Loading once per call lets both helpers see the same lists. Mapping many series
            // repeats both loads for each series.
            var workplaces = workplaceRepository.FindAll();
            var warehouses = warehouseRepository.FindAll();
            return new SerieInListDTO
            {
                Id = source.Id,
                NextNumber = source.LastNumber + 1,
                Type = source.DocumentType,
                Name = source.Name,
                IsInUse = SerieInUse(source, workplaces, warehouses),
                AssignedWorkplaceOrWarehouse = GetAssignedWorkplaceOrWarehouse(source, workplaces, warehouses)
            };
        }

        private string GetAssignedWorkplaceOrWarehouse(Serie serie, IList<Workplace> workplaces, IList<Warehouse> warehouses)
        {
            return serie.DocumentType.IsPurchase() ? GetAssignedWarehouse(serie, warehouses) : GetAssignedWorkplace(serie, workplaces);
        }

        private static bool SerieInUse(Serie serie, IEnumerable<Workplace> workplaces, IEnumerable<Warehouse> warehouses)
        {
            if (serie.DocumentType.IsPurchase())
            {
                return warehouses.Any(x => x.UsesSerie(serie));
            }
            // A workplace counts if its serie provider lists the series or its AdditionalSeries
            // contains it.
            return workplaces.Any(workplace => serie.IsIn(workplace.GetSerieProvider().GetAll().ToArray()) || serie.IsIn(workplace.AdditionalSeries));
        }
        
        private string GetAssignedWarehouse(Serie serie, IEnumerable<Warehouse> warehouses)
        {
            // Matching warehouse names are joined with commas, so two matches give "A, B" and none
            // gives an empty string.
            return string.Join(", ", warehouses.Where(x => x.UsesSerie(serie)).Select(x => x.Name).ToArray());
        }

        private string GetAssignedWorkplace(Serie serie, IEnumerable<Workplace> workplaces)
        {
            // The web admin providers of all workplaces are checked first. A match shows the
            // localized web admin label instead of a workplace name.
            if (workplaces.Any(workplace => serie.IsIn(workplace.GetWebAdminSerieProvider().GetAll().ToArray())))
            {
                return Localize.Text(Msg.MSG_WEB_ADMIN);
            }
            // SingleOrDefault throws if more than one workplace matches. No match becomes an empty
            // string through the Maybe chain.
            return workplaces.SingleOrDefault(workplace => serie.IsIn(workplace.GetSerieProvider().GetAll().ToArray()) || serie.IsIn(workplace.AdditionalSeries))
                .ToMaybe()
                .Convert(x => x.Name)
                .GetValueOr(string.Empty);
        }
    }
}
