/*
 * Maps an Inventory to its edition DTO for a given user id.
 */
namespace CALVILIO.POS.Server.Services
{
    using CALVILIO.POS.Bus.Warehouse.DTOs;
    using CALVILIO.POS.Domain.Warehouse;

    public interface IInventoryForEditionMapper
    {
        InventoryForEditionDTO Map(Inventory source, int userId);
    }
}
