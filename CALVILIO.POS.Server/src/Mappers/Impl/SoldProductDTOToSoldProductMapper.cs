/*
 * Rebuilds a domain SoldProduct from a sale DTO. Preparation type and order, size and color are
 * looked up by identifier in their repositories. The DTO's Type then selects one of three
 * SoldProduct factory methods. Standard items and menu items carry lot, size and color, and menu
 * items also carry a group name; menu headers carry none of these.
 */
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class SoldProductDTOToSoldProductMapper(
    IPreparationTypeRepository typeRepository,
    IPreparationOrderRepository orderRepository,
    ISizeRepository sizeRepository,
    IColorRepository colorRepository) 
    : IMapper<SoldProductDTO, SoldProduct>
{
    public SoldProduct Map(SoldProductDTO product)
    {
        // Both preparation lookups run for every product type, and their results are combined into
        // the single PreparationOptions passed to whichever factory is chosen.
        var type = typeRepository.FindById(product.PreparationTypeId);
        var order = orderRepository.FindById(product.PreparationOrderId);
        var preparationOptions = new PreparationOptions(type, order);
        // An identifier of zero or below means no size or color, so the Null object is used
        // without a repository call; for example Size.Id 0 gives Size.Null, while Size.Id 4
        // fetches the size stored with id 4.
        var size = product.Size.Id > 0 ? sizeRepository.FindById(product.Size.Id) : Size.Null;
        var color = product.Color.Id > 0 ? colorRepository.FindById(product.Color.Id) : Color.Null;
        
        // The lot follows the same rule: a positive Lot.Id builds a SoldLot from its id and
        // number, and anything else gives SoldLot.Null. Menu headers receive no lot, size, color
        // or group name, even though size and color were already resolved. Any Type outside the
        // three cases throws ArgumentException.
        return product.Type switch
        {
            SoldProductType.Standard => SoldProduct.Standard(product.SaleFormatId,
                product.SaleFormatName,
                product.SaleFormatRatio,
                product.ProductName,
                product.Price,
                product.VatId,
                product.VatRate,
                product.SurchargeRate,
                preparationOptions,
                product.PriceListId,
                product.PrintMode,
                product.Lot.Id > 0 ? new SoldLot(product.Lot.Id, product.Lot.Number) : SoldLot.Null,
                size,
                color),
            SoldProductType.MenuHeader => SoldProduct.MenuHeader(product.SaleFormatId,
                product.SaleFormatName,
                product.SaleFormatRatio,
                product.ProductName,
                product.Price,
                product.VatId,
                product.VatRate,
                product.SurchargeRate,
                preparationOptions,
                product.PriceListId,
                product.PrintMode),
            SoldProductType.MenuItem => SoldProduct.MenuItem(product.SaleFormatId,
                product.SaleFormatName,
                product.SaleFormatRatio,
                product.ProductName,
                product.Price,
                product.VatId,
                product.VatRate,
                product.SurchargeRate,
                preparationOptions,
                product.PriceListId,
                product.PrintMode,
                product.GroupName,
                product.Lot.Id > 0 ? new SoldLot(product.Lot.Id, product.Lot.Number) : SoldLot.Null,
                size,
                color),
            _ => throw new ArgumentException("El tipo de producto no está definido", "product.Type")
        };
    }
}
