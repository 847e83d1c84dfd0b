/*
 * Converts a sold product into its transfer form by copying the sale-format, price, VAT,
 * price-list and print fields directly. The preparation type and order are reduced to their ids,
 * and the lot becomes a small object holding only its id and number. Size and color are handed to
 * the injected mappers.
 */
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Server.Mappers.Impl;

/// <summary>
/// Turns a sold product into transfer data. The preparation type and order travel only as their
/// ids, which the reverse mapper reloads.
/// </summary>
public class SoldProductToSoldProductDTOMapper(
    IMapper<Size, SizeDTO> sizeMapper,
    IMapper<Color, ColorDTO> colorMapper) 
    : IMapper<SoldProduct, SoldProductDTO>
{
    /// <summary>
    /// The preparation type, preparation order and lot are read through their members, so each must
    /// be non-null on the source. Size and color are passed to the injected mappers as they are.
    /// </summary>
    public SoldProductDTO Map(SoldProduct source)
    {
        return new SoldProductDTO
        {
            SaleFormatId = source.SaleFormatId,
            SaleFormatName = source.SaleFormatName,
            SaleFormatRatio = source.SaleFormatRatio,
            ProductName = source.ProductName,
            Price = source.Price,
            VatId = source.VatId,
            VatRate = source.VatRate,
            PreparationTypeId = source.PreparationType.Id,
            PreparationOrderId = source.PreparationOrder.Id,
            PriceListId = source.PriceListId,
            SurchargeRate = source.SurchargeRate,
            PrintMode = source.PrintMode,
            GroupName = source.GroupName,
            Type = source.Type,
            Lot = new SoldLotDTO{Id = source.Lot.Id, Number = source.Lot.Number},
            Size = sizeMapper.Map(source.Size),
            Color = colorMapper.Map(source.Color)
        };
    }
}
