/*
 * Builds the edit-form DTO for a Supplier. Besides copying the supplier's own fields, it loads
 * every POS group and every warehouse from their repositories, so the form gets the full lists to
 * choose from along with the entries that apply to this supplier. Map reads both repositories
 * first and then works out the POS-group selection. It hands the mapped warehouse array to the
 * private Map overload, so each contact person's warehouses are picked from that same array
 * instead of being loaded again.
 */
using System;
using System.Linq;


using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class SupplierToSupplierForEditionDTOMapper : IMapper<Supplier, SupplierForEditionDTO>
    {
        private readonly IMapper<Address, AddressDTO> addressMapper;
        private readonly IMapper<PosGroup, PosGroupInListDTO> posGroupMapper;
        private readonly IPosGroupRepository posGroupRepository;
        private readonly IWarehouseRepository warehouseRepository;
        private readonly IMapper<Warehouse, WarehouseInListDTO> warehouseMapper;

        public SupplierToSupplierForEditionDTOMapper(IMapper<Address, AddressDTO> addressMapper, IMapper<PosGroup, PosGroupInListDTO> posGroupMapper, IPosGroupRepository posGroupRepository, IWarehouseRepository warehouseRepository, IMapper<Warehouse, WarehouseInListDTO> warehouseMapper)
        {
            this.addressMapper = addressMapper;
            this.posGroupMapper = posGroupMapper;
            this.posGroupRepository = posGroupRepository;
            this.warehouseRepository = warehouseRepository;
            this.warehouseMapper = warehouseMapper;
        }

        public SupplierForEditionDTO Map(Supplier source)
        {
            // Every POS group is mapped up front, and the size of this array decides on the next
            // line whether the supplier counts as valid for all groups.
            var existingPosGroups = posGroupRepository.FindAll().Select(posGroupMapper.Map).ToArray();
            // With exactly one POS group in the system, the supplier is reported as valid for all
            // groups even when its own flag is false. For example, flag false with one group gives
            // true, while flag false with three groups stays false.
            var validForAllPosGroups = source.ValidForAllPosGroups || existingPosGroups.Length == 1;
            // When the supplier is valid for all groups, the selection is sent as an empty array,
            // not the full list. This includes the single-group case, where the supplier's own
            // ValidPosGroups are then not sent at all.
            var validPosGroups = validForAllPosGroups ? new PosGroupInListDTO[] {} : source.ValidPosGroups.Select(posGroupMapper.Map).ToArray();
            // Warehouses are loaded once and used both as ExistingWarehouses and as the pool each
            // contact's warehouses are chosen from.
            var warehouses = warehouseRepository.FindAll().Select(warehouseMapper.Map).ToArray();

            return new SupplierForEditionDTO
                       {
                           Address = addressMapper.Map(source.Address),
                           BusinessName = source.BusinessName,
                           Cif = source.Cif,
                           ContactPersons = source.ContactPersons.Select(c => Map(c, warehouses)).ToArray(),
                           ExistingWarehouses = warehouses,
                           Email = source.Email,
                           FiscalName = source.FiscalName,
                           Id = source.Id,
                           Telephone = source.Telephone,
                           Web = source.Web,
                           ApplySurcharge = source.ApplySurcharge,
                           ValidForAllPosGroups = validForAllPosGroups,
                           ExistingPosGroups = existingPosGroups,
                           ValidPosGroups = validPosGroups,
                           AccountCode = source.AccountCode,
                           Notes = source.Notes,
                           ShowSupplierProductsInPurchaseDocumentOnly = source.ShowSupplierProductsInPurchaseDocumentOnly,
                           WarnIfPurchaseDocumentAlreadyExists = source.WarnIfPurchaseDocumentAlreadyExists,
                           HidePrices = source.HidePrices
                       };
        }

        /// <summary>
        /// A contact's Warehouses are the entries of existingWarehouses whose Id appears in
        /// contact.WarehouseIds. Ids with no matching warehouse drop out, and the order follows the
        /// repository list: WarehouseIds {7,3} against existing [3,5,7] gives [3,7].
        /// </summary>
        private ContactPersonDTO Map(ContactPerson contact, WarehouseInListDTO[] existingWarehouses)
        {
            return new ContactPersonDTO
                       {
                           Id = contact.Id,
                           Address = addressMapper.Map(contact.Address),
                           Email = contact.Email,
                           Name = contact.Name,
                           Telephone = contact.Telephone,
                           Warehouses = existingWarehouses.Where(x => contact.WarehouseIds.Contains(x.Id)).ToArray()
                       };
        }
    }
}
