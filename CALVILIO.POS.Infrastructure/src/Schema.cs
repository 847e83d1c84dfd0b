/*
 * Gives each table one static class, holding one string constant per column whose value is its own
 * identifier through nameof. A column is then written as Table.Column, and the compiler checks the
 * name. Being const, each value is copied into the code that uses it at compile time, so that code
 * must be rebuilt to see a change.
 */
namespace CALVILIO.POS.Schema
{
    // Names of the tables and columns exchanged with the hub, as the data sets carry them. The
    // upgrades and downgrades of those data sets, and the database migrations, name them through
    // nameof, so a name is written once here.

    public static class Category
    {
        /// <summary>
        /// The same column name in different tables, as here and in Family, is a separate constant,
        /// told apart by its class.
        /// </summary>
        public const string ShowInMenuConfiguration = nameof(ShowInMenuConfiguration);
    }

    /// <summary>
    /// A class with no constants still yields its table name through nameof, here "Color".
    /// </summary>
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
        /// <summary>
        /// The same name is declared again in SalesOrder; both give the same text,
        /// "CustomerDocumentNumber".
        /// </summary>
        public const string CustomerDocumentNumber = nameof(CustomerDocumentNumber);
    }

    public static class DeliveryNoteRelatedSalesOrders
    {
    }

    public static class DisplayPreparation
    {
        /// <summary>
        /// These four give the texts "PosId", "PreparationOrderId", "TicketId" and "UserId",
        /// exactly as spelled and with case kept.
        /// </summary>
        public const string PosId = nameof(PosId);
        public const string PreparationOrderId = nameof(PreparationOrderId);
        public const string TicketId = nameof(TicketId);
        public const string UserId = nameof(UserId);
    }

    public static class DisplayPreparationItem
    {
        /// <summary>
        /// The column name is the owning class name followed by "Id", the same form
        /// KitchenDisplayId and PreparationTypeId take below.
        /// </summary>
        public const string DisplayPreparationId = nameof(DisplayPreparationId);
        public const string PreparationTypeId = nameof(PreparationTypeId);
    }

    public static class DisplayPreparationItemAddin
    {
        public const string DisplayPreparationItemId = nameof(DisplayPreparationItemId);
    }

    public static class DisplayProfile
    {
    }

    public static class Family
    {
        public const string ShowInMenuConfiguration = nameof(ShowInMenuConfiguration);
    }

    public static class HubComms
    {
        public const string LinkedMachineId = nameof(LinkedMachineId);
    }

    public static class KitchenDisplay
    {
        public const string DisplayOrder = nameof(DisplayOrder);
        public const string PrintMode = nameof(PrintMode);
        public const string PrintOnComplete = nameof(PrintOnComplete);
    }

    public static class KitchenDisplayPointOfSale
    {
        public const string KitchenDisplayId = nameof(KitchenDisplayId);
        public const string PosId = nameof(PosId);
    }

    public static class KitchenDisplayPreparationType
    {
        public const string KitchenDisplayId = nameof(KitchenDisplayId);
        public const string PreparationTypeId = nameof(PreparationTypeId);
    }

    public static class LineCancellationReason
    {
        public const string GenerateLoss = nameof(GenerateLoss);
        /// <summary>
        /// The value is the identifier's exact spelling, so it must match the column as the data
        /// sets carry it. Renaming this constant changes the text it yields.
        /// </summary>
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
        /// <summary>
        /// Inside Pos the simple name Type binds to this constant and not to System.Type, so code
        /// added to this class must write System.Type to mean the framework type.
        /// </summary>
        public const string Type = nameof(Type);
    }

    public static class PreparationOrder
    {
        public const string CanBeRequested = nameof(CanBeRequested);
    }

    public static class PreparationType
    {
        public const string ShowInKitchenDisplays = nameof(ShowInKitchenDisplays);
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
        /// <summary>
        /// Gives the plain text "Id"; other tables refer to this key through names such as
        /// ProductId in SaleFormat.
        /// </summary>
        public const string Id = nameof(Id);
        public const string IsSoldBySizeAndColor = nameof(IsSoldBySizeAndColor);
    }

    public static class ProductBarcode
    {
        /// <summary>
        /// ColorId and SizeId appear again in StorageOptions as separate constants with the same
        /// text.
        /// </summary>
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

    public static class Serie
    {
    }

    public static class Size
    {
    }

    public static class StorageOptions
    {
        public const string ColorId = nameof(ColorId);
        /// <summary>
        /// Gives the text "Discriminator", the same way as every other column name here.
        /// </summary>
        public const string Discriminator = nameof(Discriminator);
        public const string SizeId = nameof(SizeId);
    }

    public static class Ticket
    {
        public const string HasAnyPreparation = nameof(HasAnyPreparation);
        public const string MinRequiredAmount = nameof(MinRequiredAmount);
        public const string MinTableCompanionAmount = nameof(MinTableCompanionAmount);
        public const string PreparationsReady = nameof(PreparationsReady);
        public const string TableCompanions = nameof(TableCompanions);
    }

    public static class TicketLine
    {
        /// <summary>
        /// Two separate columns whose names differ only by "Accepted"; each constant yields its own
        /// text.
        /// </summary>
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
        public const string Cif = nameof(Cif);
        public const string FiscalName = nameof(FiscalName);
        public const string ProductionCostPricePolicy = nameof(ProductionCostPricePolicy);
        public const string UseFiscalInfoInDocuments = nameof(UseFiscalInfoInDocuments);
    }

    public static class WebAdmin
    {
        public const string LogoImageData = nameof(LogoImageData);
    }

    public static class Workplace
    {
        public const string CanCreateDocumentsInWebAdmin = nameof(CanCreateDocumentsInWebAdmin);
        public const string FixedTipApplyTo = nameof(FixedTipApplyTo);
        public const string FixedTipIgnoreTicketDiscounts = nameof(FixedTipIgnoreTicketDiscounts);
        public const string FixedTipRate = nameof(FixedTipRate);
        public const string FixedTipVatId = nameof(FixedTipVatId);
        /// <summary>
        /// The five suggested rates are separate columns numbered 1 to 5, so a sixth would need its
        /// own constant.
        /// </summary>
        public const string SuggestedTipRate1 = nameof(SuggestedTipRate1);
        public const string SuggestedTipRate2 = nameof(SuggestedTipRate2);
        public const string SuggestedTipRate3 = nameof(SuggestedTipRate3);
        public const string SuggestedTipRate4 = nameof(SuggestedTipRate4);
        public const string SuggestedTipRate5 = nameof(SuggestedTipRate5);
        public const string TipApplyTo = nameof(TipApplyTo);
        public const string TipIgnoreTicketDiscounts = nameof(TipIgnoreTicketDiscounts);
        public const string TipRate = nameof(TipRate);
        public const string TipVatId = nameof(TipVatId);
        /// <summary>
        /// The five Web*SerieId columns each give their own name text; nothing here links them to
        /// the Serie class above, which declares no columns.
        /// </summary>
        public const string WebBasicInvoiceSerieId = nameof(WebBasicInvoiceSerieId);
        public const string WebBasicRefundSerieId = nameof(WebBasicRefundSerieId);
        public const string WebDeliveryNoteSerieId = nameof(WebDeliveryNoteSerieId);
        public const string WebStandardInvoiceSerieId = nameof(WebStandardInvoiceSerieId);
        public const string WebStandardRefundSerieId = nameof(WebStandardRefundSerieId);
    }

    public static class WorkplaceAdditionalSeries
    {
        /// <summary>
        /// The pair names both key columns of WorkplaceAdditionalSeries, "SerieId" and
        /// "WorkplaceId".
        /// </summary>
        public const string SerieId = nameof(SerieId);
        public const string WorkplaceId = nameof(WorkplaceId);
    }
}
