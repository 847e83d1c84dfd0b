/*
 * Handles availability limits: Consume takes a sale format id and a quantity, while ModifyLimit,
 * RemoveLimit and ClearLimits work by product. Availability is listed per POS, per kitchen
 * display, or as all unavailable items.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Services
{
    public interface IProductAvailabilityService
    {
        void Consume(int saleFormatId, decimal quantity);

        void ModifyLimit(int productId, decimal delta);

        void RemoveLimit(int productId);

        void ClearLimits();

        IEnumerable<ProductAvailability> GetAllAvailableByPos(int posId);

        IEnumerable<ProductAvailability> GetAllAvailableByKitchenDisplay(int kitchenDisplayId);

        IEnumerable<ProductAvailability> GetAllUnavailable();
    }
}
