/*
 * Flattens a warehouse into one list row. It copies the name, id, address and fiscal fields, the
 * cost-price policies and the restock supplier search mode. It also builds two comma-separated
 * summaries, one of the point-of-sale groups and one of their workplaces. When the warehouse is
 * valid for all groups, both summaries become localized "all" messages instead of joined names.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class WarehouseToWarehouseInListDTOMapper :
        IMapper<Warehouse, WarehouseInListDTO>
    {
        #region Implementation of IMapper<Warehouse,WarehouseInListDTO>

        public WarehouseInListDTO Map(Warehouse source)
        {
            // Group names are joined as they come, without removing duplicates, and in the order
            // of ValidPosGroups.
            string[] groups = source.ValidPosGroups.Select(x => x.Name).ToArray();
            // Distinct collapses a workplace shared by several groups; for example, groups A and B
            // both in workplace W give "A,B" and "W". Each group's Workplace must be non-null
            // here.
            string[] workplace = source.ValidPosGroups.Select(x => x.Workplace.Name).Distinct().ToArray();

            // Both arrays are built even when ValidForAllPosGroups makes them unused. An empty
            // group list yields an empty summary string, not the "all" message.
            return new WarehouseInListDTO
            {
                Name = source.Name,
                Id = source.Id,
                Street = source.Address.Street,
                ZipCode = source.Address.ZipCode,
                Region = source.Address.Region,
                City = source.Address.City,
                UseFiscalInfoInDocuments = source.FiscalInfo.UseInDocuments,
                Cif = source.FiscalInfo.Cif,
                FiscalName = source.FiscalInfo.FiscalName,
                GroupsSummary = source.ValidForAllPosGroups ?
                    Localize.Text(Res.Msg.MSG_ALL_POS_GROUPS) : String.Join(",", groups),
                WorkplaceSummary = source.ValidForAllPosGroups ?
                    Localize.Text(Res.Msg.MSG_ALL_WORKPLACES) : String.Join(",", workplace),
                PurchaseCostPricePolicy = source.PurchaseCostPricePolicy,
                TransferCostPricePolicy = source.TransferCostPricePolicy,
                ProductionCostPricePolicy = source.ProductionCostPricePolicy,
                RestockSupplierSearchMode = source.RestockSupplierSearchMode
            };
        }

        #endregion
    }
}
