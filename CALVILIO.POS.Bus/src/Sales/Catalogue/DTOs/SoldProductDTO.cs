/*
 * Snapshot of a sold product line: name, price, tax, preparation, print mode, sale format, type,
 * group, and optional lot, size and color.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Sales.Catalogue.DTOs;

using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Ordering;

#pragma warning disable // Disable all warnings

public class SoldProductDTO
{
    public string ProductName { get; set; }
    /// <summary>
    /// A plain decimal, unlike ProductForSaleDTO's nullable Price, so an unset price reads as zero.
    /// </summary>
    public decimal Price { get; set; }
    public int VatId { get; set; }
    public decimal VatRate { get; set; }
    public int PreparationTypeId { get; set; }
    public int PriceListId { get; set; }
    public ProductPrintMode PrintMode { get; set; }
    public decimal SurchargeRate { get; set; }
    public int SaleFormatId { get; set; }
    public string SaleFormatName { get; set; }
    public decimal SaleFormatRatio { get; set; }
    public SoldProductType Type { get; set; }
    public string GroupName { get; set; }

    public int PreparationOrderId { get; set; }

    public SoldLotDTO Lot { get; set; }

    public SizeDTO Size { get; set; }

    public ColorDTO Color { get; set; }

    public SoldProductDTO()
    {
        ProductName = string.Empty;
        Price = 0;
        VatId = 0;
        VatRate = 0;
        PreparationTypeId = 0;
        PreparationOrderId = 0;
        PriceListId = 0;
        PrintMode = ProductPrintMode.IfHasPrice;
        SurchargeRate = 0;
        SaleFormatId = 0;
        SaleFormatName = "";
        SaleFormatRatio = 0;
        Type = SoldProductType.Standard;
        GroupName = "";
        // Lot, Size and Color start as fresh empty objects, so a product without a lot still has a
        // non-null Lot; absence shows only through default fields such as Lot's Id of 0.
        Lot = new SoldLotDTO();
        Size = new SizeDTO();
        Color = new ColorDTO();
    }
}
