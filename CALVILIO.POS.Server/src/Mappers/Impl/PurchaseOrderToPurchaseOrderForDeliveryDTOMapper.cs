/*
 * Turns a purchase order into the DTO used to register a delivery against it, keeping only lines
 * that still have quantity outstanding. Each kept line's product, and the product's unit, go
 * through the two injected mappers. Header fields are copied straight from the order, except the
 * discount rate, which is scaled to a percentage.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Domain.Warehouse;
using System;
using System.Linq;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PurchaseOrderToPurchaseOrderForDeliveryDTOMapper : IMapper<PurchaseOrder, PurchaseOrderForDeliveryDTO>
    {
        private readonly IMapper<PurchasedProduct, PurchasedProductDTO> productMapper;
        private readonly IMapper<UnitOfMeasurement, UnitOfMeasurementDTO> unitMapper;

        public PurchaseOrderToPurchaseOrderForDeliveryDTOMapper(IMapper<PurchasedProduct, PurchasedProductDTO> productMapper, IMapper<UnitOfMeasurement, UnitOfMeasurementDTO> unitMapper)
        {
            this.productMapper = productMapper;
            this.unitMapper = unitMapper;
        }

        public PurchaseOrderForDeliveryDTO Map(PurchaseOrder source)
        {
            // A line is kept when the delivered magnitude is below the ordered magnitude, so sign
            // is ignored. Ordered 10 and delivered 4 is kept with pending 6. Ordered 10 and
            // delivered 10 is dropped. Ordered -5 and delivered -2 is kept with pending -3. The
            // delivering quantity starts at 0 on every kept line.
            var lines = source.Lines
                              .Where(x => Math.Abs(x.DeliveredQuantityInPurchaseUnit) < Math.Abs(x.OrderedQuantityInPurchaseUnit))
                              .Select(x => new PurchaseOrderLineForDeliveryDTO
                              {
                                  CashDiscount = x.CashDiscount,
                                  DeliveringQuantityInPurchaseUnit = 0,
                                  DiscountPercentage = x.DiscountPercentage,
                                  Id = x.Id,
                                  PendingQuantityInPurchaseUnit = x.OrderedQuantityInPurchaseUnit - x.DeliveredQuantityInPurchaseUnit,
                                  PricePerPurchaseUnit = x.PricePerPurchaseUnit,
                                  Product = productMapper.Map(x.Product),
                                  PurchaseUnit = unitMapper.Map(x.Product.Unit),
                                  TotalAmount = x.TotalAmount,
                                  HasPurchaseConditionApplied = x.HasPurchaseConditionApplied,
                              })
                              .ToArray();

            // The order stores its discount as a rate, so it is multiplied by 100 here (0.05
            // becomes 5), whereas each line's DiscountPercentage is copied unchanged.
            return new PurchaseOrderForDeliveryDTO
            {
                CashDiscount = source.CashDiscount,
                DeliveryDate = source.DeliveryDate,
                DiscountPercentage = source.DiscountRate * 100,
                SupplierDocumentNumber = source.SupplierDocumentNumber,
                GrossAmount = source.Amount.Gross,
                NetAmount = source.Amount.Net,
                Id = source.Id,
                Lines = lines,
                OrderedDate = source.OrderDate,
                Serie = source.SerialNumber.SerieName,
                Number = source.SerialNumber.Number,
            };
        }
    }
}
