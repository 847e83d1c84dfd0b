/*
 * One line of a ticket: the sold product with its add-ins, the quantity, unit price and total,
 * notes, cash and percentage discount data, preparation order state, applied offer, discount and
 * coupon codes, the user, removed ingredients and a seat number. The constructor starts values at
 * zero, empty, false or a fresh object, with Status at New and Type at Standard. OwnerId,
 * AppliedDiscountMode and SeatNumber start null.
 */
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs;

public class TicketLineDTO
{
    public TicketLineDTO()
    {
        Id = 0;
        Product = new SoldProductDTO();
        Addins = [];
        Quantity = decimal.Zero;
        UnitPrice = decimal.Zero;
        TotalAmount = decimal.Zero;
        // HasNotes and Notes are set independently, and nothing in this class keeps them
        // consistent.
        HasNotes = false;
        Notes = [];
        // The cash discount and the percentage discount each have their own Has flag and amount.
        // DiscountPercentageInCash, CashDiscountRate and DiscountRate are further decimals that
        // also start at zero.
        HasCashDiscount = false;
        CashDiscount = decimal.Zero;
        HasDiscountPercentage = false;
        DiscountPercentage = decimal.Zero;
        DiscountRate = decimal.Zero;
        DiscountPercentageInCash = decimal.Zero;
        CashDiscountRate = decimal.Zero;
        Status = TicketLineStatus.New;
        PreparationOrderId = 0;
        PreparationOrderName = string.Empty;
        HasBeenPrinted = false;
        OwnerId = null;
        Type = SoldProductType.Standard;
        AppliedOfferCode = "";
        AppliedDiscountCode = "";
        // AppliedDiscountMode is nullable, so null means no mode is set, which is distinct from
        // every enum value.
        AppliedDiscountMode = null;
        AppliedDiscountId = 0;
        UserId = 0;
        UserName = string.Empty;
        ConsumedCouponCode = string.Empty;
        PreparationOrderCanBeRequested = false;
        RemovedIngredients = [];
        // SeatNumber null means no seat is set, while zero is a real value.
        SeatNumber = null;
    }

    public int Id { get; set; }
    public SoldProductDTO Product { get; set; }
    public SoldProductDTO[] Addins { get; set; }
    public decimal Quantity { get; set; }
    public decimal UnitPrice { get; set; }
    public decimal TotalAmount { get; set; }
    public bool HasNotes { get; set; }
    public string[] Notes { get; set; }
    public bool HasCashDiscount { get; set; }
    public decimal CashDiscount { get; set; }
    public bool HasDiscountPercentage { get; set; }
    public decimal DiscountPercentage { get; set; }
    public decimal DiscountPercentageInCash { get; set; }
    public decimal CashDiscountRate { get; set; }
    public decimal DiscountRate { get; set; }
    public string PreparationOrderName { get; set; }
    public TicketLineStatus Status { get; set; }
    public bool HasBeenPrinted { get; set; }
    public int? OwnerId { get; set; }
    public SoldProductType Type { get; set; }
    public string AppliedOfferCode { get; set; }
    public string AppliedDiscountCode { get; set; }
    public DiscountMode? AppliedDiscountMode { get; set; }
    public int UserId { get; set; }
    public string UserName { get; set; }
    public string ConsumedCouponCode { get; set; }
    public int PreparationOrderId { get; set; }
    public bool PreparationOrderCanBeRequested { get; set; }
    public int AppliedDiscountId { get; set; }
    public RemovedIngredientDTO[] RemovedIngredients { get; set; }
    public int? SeatNumber { get; set; }
    /// <summary>
    /// HasBeenRequested has no constructor assignment and starts false, the default for bool.
    /// </summary>
    public bool HasBeenRequested { get; set; }
}
