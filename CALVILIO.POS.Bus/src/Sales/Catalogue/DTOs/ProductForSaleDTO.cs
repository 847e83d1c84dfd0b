/*
 * Flat description of a product as offered for sale: identity, style, tax, price, sale format,
 * preparation and availability flags, lot, coupon and size-and-color options. The constructor
 * fills every member with a neutral value, so no string or nested object starts null. It overrides
 * no equality, so two instances compare by reference.
 */
using CALVILIO.POS.Bus.Common.DTOs;

namespace CALVILIO.POS.Bus.Sales.Catalogue.DTOs;

using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Ordering;

#pragma warning disable // Disable all warnings

public class ProductForSaleDTO : IStylableDTO
{
    public int Id { get; set; }
    public string Name { get; set; }

    public StyleDTO Style { get; set; }

    public int VatId { get; set; }

    public decimal VatRate { get; set; }

    public bool HasFixedPrice { get; set; }

    /// <summary>
    /// Nullable, unlike SoldProductDTO.Price, so a product with no set price reads as null rather
    /// than zero.
    /// </summary>
    public decimal? Price { get; set; }

    public bool HasAddins { get; set; }

    public bool CannotBeSold { get; set; }

    public string CannotBeSoldReason { get; set; }

    public int PreparationTypeId { get; set; }

    public int PriceListId { get; set; }
    
    public bool IsSoldByWeight { get; set; }

    public ProductPrintMode PrintMode { get; set; }
    public decimal SurchargeRate { get; set; }

    public bool HasMoreFormats { get; set; }

    public int SaleFormatId { get; set; }

    public string SaleFormatName { get; set; }

    /// <summary>
    /// If a caller divides by this ratio, an unset value of 0 throws DivideByZeroException, since
    /// decimal division by zero always throws.
    /// </summary>
    public decimal SaleFormatRatio { get; set; }
    
    public bool AskForPreparationNotes { get; set; }
    public bool IsMenu { get; set; }
    
    public int PreparationOrderId { get; set; }

    public bool IsSubFamily { get; set; }
    
    public bool RequiresCouponCode { get; set; }

    public string CouponCode { get; set; }
    
    public bool IsAvailable { get; set; }
    
    public bool AskForAddins { get; set; }

    public string FamilyName { get; set; }
    
    public string Barcode { get; set; }

    public bool IsSubCategory { get; set; }

    public bool HasLotControlOnSale { get; set; }

    public bool AdjustIngredientsOnSale { get; set; }

    public ProductOrigin Origin { get; set; }

    public bool IsSoldBySizeAndColor { get; set; }

    public string PriceLookUpCode { get; set; }

    public int Priority { get; set; }

    public ProductForSaleDTO()
    {
        Id = 0;
        Name = string.Empty;
        Style = new StyleDTO();
        VatId = 0;
        VatRate = 0;
        SurchargeRate = 0;
        HasFixedPrice = false;
        Price = null;
        HasAddins = false;
        // A new instance starts as not sellable and, further down, not available; a handler has to
        // set these explicitly before the product reads as saleable.
        CannotBeSold = true;
        CannotBeSoldReason = string.Empty;
        HasMoreFormats = false;
        PreparationOrderId = 0;
        PreparationTypeId = 0;
        IsSoldByWeight = false;
        PrintMode = ProductPrintMode.IfHasPrice;
        PriceListId = 0;
        SaleFormatId = 0;
        SaleFormatName = "";
        SaleFormatRatio = 0;
        AskForAddins = false;
        AskForPreparationNotes = false;
        IsMenu = false;
        IsSubFamily = false;
        IsSubCategory = false;
        RequiresCouponCode = false;
        CouponCode = string.Empty;
        IsAvailable = false;
        FamilyName = "";
        Barcode = "";
        HasLotControlOnSale = false;
        AdjustIngredientsOnSale = false;
        Origin = ProductOrigin.Inventory;
        IsSoldBySizeAndColor = false;
        PriceLookUpCode = string.Empty;
        Priority = 0;
    }
}
