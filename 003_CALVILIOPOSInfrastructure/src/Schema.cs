namespace CALVILIO.POS.Schema
{
    // Names of the tables and columns exchanged with the hub, as the data sets carry them. The
    // upgrades and downgrades of those data sets name them through nameof, so a name is written
    // once here.

    public static class Color
    {
    }

    public static class CustomActionButton
    {
        public const string ShowUrlInEmbeddedViewer = nameof(ShowUrlInEmbeddedViewer);
    }

    public static class CustomerSpecialPrice
    {
    }

    public static class DeliveryNote
    {
        public const string CustomerDocumentNumber = nameof(CustomerDocumentNumber);
    }

    public static class DeliveryNoteRelatedSalesOrders
    {
    }

    public static class DisplayProfile
    {
    }

    public static class KitchenDisplay
    {
        public const string PrintMode = nameof(PrintMode);
        public const string PrintOnComplete = nameof(PrintOnComplete);
    }

    public static class LineCancellationReason
    {
        public const string GenerateLoss = nameof(GenerateLoss);
        public const string PrintInKitckenPrinter = nameof(PrintInKitckenPrinter);
    }

    public static class PaymentMethod
    {
        public const string IsRefundVoucher = nameof(IsRefundVoucher);
        public const string IsValidForRefund = nameof(IsValidForRefund);
    }

    public static class Pos
    {
        public const string AllowPrintTicketGift = nameof(AllowPrintTicketGift);
        public const string EnableAutoCloseSession = nameof(EnableAutoCloseSession);
        public const string MasterId = nameof(MasterId);
        public const string SearchMode = nameof(SearchMode);
        public const string ShowTicketPreviewBeforePrint = nameof(ShowTicketPreviewBeforePrint);
        public const string Type = nameof(Type);
    }

    public static class PrintTemplate
    {
        public const string HidePrices = nameof(HidePrices);
    }

    public static class Product
    {
        public const string AdjustIngredientsOnSale = nameof(AdjustIngredientsOnSale);
        public const string BarcodeSummary = nameof(BarcodeSummary);
        public const string CategorySummary = nameof(CategorySummary);
        public const string Id = nameof(Id);
        public const string IsSoldBySizeAndColor = nameof(IsSoldBySizeAndColor);
    }

    public static class ProductBarcode
    {
        public const string ColorId = nameof(ColorId);
        public const string SizeId = nameof(SizeId);
    }

    public static class ProductColor
    {
    }

    public static class ProductSize
    {
    }

    public static class RequiredModule
    {
        public const string Module = nameof(Module);
    }

    public static class SaleCenter
    {
        public const string LocationButtonAmountMode = nameof(LocationButtonAmountMode);
    }

    public static class SaleFormat
    {
        public const string ProductId = nameof(ProductId);
        public const string SaleableAsAddin = nameof(SaleableAsAddin);
        public const string SaleableAsMain = nameof(SaleableAsMain);
    }

    public static class SalesOrder
    {
        public const string CustomerDocumentNumber = nameof(CustomerDocumentNumber);
    }

    public static class Size
    {
    }

    public static class StorageOptions
    {
        public const string ColorId = nameof(ColorId);
        public const string Discriminator = nameof(Discriminator);
        public const string SizeId = nameof(SizeId);
    }

    public static class Ticket
    {
        public const string MinRequiredAmount = nameof(MinRequiredAmount);
        public const string MinTableCompanionAmount = nameof(MinTableCompanionAmount);
        public const string TableCompanions = nameof(TableCompanions);
    }

    public static class TicketLine
    {
        public const string ServedAcceptedAt = nameof(ServedAcceptedAt);
        public const string ServedAt = nameof(ServedAt);
    }

    public static class TicketLineRemovedIngredient
    {
    }

    public static class User
    {
        public const string AssignOrderUrl = nameof(AssignOrderUrl);
        public const string FullName = nameof(FullName);
        public const string UnassignOrderUrl = nameof(UnassignOrderUrl);
        public const string UseDeliveryPlatform = nameof(UseDeliveryPlatform);
    }

    public static class Warehouse
    {
        public const string ProductionCostPricePolicy = nameof(ProductionCostPricePolicy);
    }

    public static class Workplace
    {
        public const string FixedTipApplyTo = nameof(FixedTipApplyTo);
        public const string FixedTipIgnoreTicketDiscounts = nameof(FixedTipIgnoreTicketDiscounts);
        public const string FixedTipRate = nameof(FixedTipRate);
        public const string FixedTipVatId = nameof(FixedTipVatId);
        public const string SuggestedTipRate1 = nameof(SuggestedTipRate1);
        public const string SuggestedTipRate2 = nameof(SuggestedTipRate2);
        public const string SuggestedTipRate3 = nameof(SuggestedTipRate3);
        public const string SuggestedTipRate4 = nameof(SuggestedTipRate4);
        public const string SuggestedTipRate5 = nameof(SuggestedTipRate5);
        public const string TipApplyTo = nameof(TipApplyTo);
        public const string TipIgnoreTicketDiscounts = nameof(TipIgnoreTicketDiscounts);
        public const string TipRate = nameof(TipRate);
        public const string TipVatId = nameof(TipVatId);
    }
}
