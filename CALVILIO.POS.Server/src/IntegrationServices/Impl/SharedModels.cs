/*
 * Property-only models for sales documents. Sales orders, delivery notes and invoice items each
 * embed a TicketModel of lines, payments and discounts, and point to shared user, Pos,
 * sale-center, workplace and customer models. Attributes such as SerializeAsArray with element
 * names, SerializeInline, SerializeAsChild, SerializeAsDate, SerializeAsDateTime and
 * SerializeAsNoWrite tag the properties, and many members are wrapped in XOptional or
 * XOptionalNullable. An InvoiceModel holds an array of InvoiceItemModel, each with its own ticket,
 * so one invoice can span several tickets. None of the types hold any logic beyond
 * auto-properties.
 */
using System;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Loyalty;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    /// <summary>
    /// One payment on a document. Amount, PaidAmount, ChangeAmount and TipAmount are separate
    /// decimals, and nothing in this class ties their values to one another.
    /// </summary>
    public class PaymentInDocumentModel
    {
        public int MethodId { get; set; }
        public string MethodName { get; set; }
        public decimal Amount { get; set; }
        public decimal PaidAmount { get; set; }
        public decimal ChangeAmount { get; set; }
        public decimal TipAmount { get; set; }
        /// <summary>
        /// Tagged SerializeAsDateTime, while TicketModel.BusinessDay and InvoiceModel.BusinessDay
        /// are tagged SerializeAsDate.
        /// </summary>
        [SerializeAsDateTime]
        public DateTime Date { get; set; }
        public int PosId { get; set; }
        public bool IsPrepayment { get; set; }
        /// <summary>
        /// Tagged SerializeAsNoWrite, as are TicketLineModel.GlobalId,
        /// TicketModel.DocumentReference and TicketModel.Customer.
        /// </summary>
        [SerializeAsNoWrite]
        public XOptional<CardTransactionModel> CardTransaction { get; set; }
        [SerializeAsChild]
        public XOptional<string> ExtraInformation { get; set; }
    }
    /// <summary>
    /// Card transaction details attached to a payment. XmlDetails is held as a plain string and is
    /// not parsed in this class.
    /// </summary>
    public class CardTransactionModel
    {
        public string TransactionId { get; set; }

        public string XmlDetails { get; set; }

        public CardTransactionType TransactionType { get; set; }
    }
    public class UserInDocumentModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
    public class PosInDocumentModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
    /// <summary>
    /// Document-level discounts. TicketLineModel carries the same DiscountRate and CashDiscount
    /// pair for each line.
    /// </summary>
    public class DiscountsInDocumentModel
    {
        public decimal DiscountRate { get; set; }
        public decimal CashDiscount { get; set; }
    }
    public class SaleCenterInDocumentModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Location { get; set; }
    }
    /// <summary>
    /// One line of a ticket. Main holds the line's product and is tagged SerializeInline.
    /// ParentIndex, PreparationOrderId and OfferId are nullable, so a line may have none of them.
    /// </summary>
    public class TicketLineModel
    {
        public int Index { get; set; }
        public XOptional<DateTime> CreationDate { get; set; }
        public SoldProductType Type { get; set; }
        public int? ParentIndex { get; set; }
        [SerializeInline]
        public ProductInLineModel Main { get; set; }
        public int? PreparationOrderId { get; set; }
        public XOptional<string> PreparationOrderName { get; set; }
        public decimal Quantity { get; set; }
        /// <summary>
        /// Cost prices use XOptionalNullable&lt;decimal&gt;, while TotalAmount uses
        /// XOptional&lt;decimal&gt;.
        /// </summary>
        public XOptionalNullable<decimal> UnitCostPrice { get; set; }
        public XOptionalNullable<decimal> TotalCostPrice { get; set; }
        public int UserId { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal DiscountRate { get; set; }
        public decimal CashDiscount { get; set; }
        public int? OfferId { get; set; }
        public string OfferCode { get; set; }
        public XOptional<decimal> TotalAmount { get; set; }
        [SerializeAsNoWrite]
        public XOptional<string> GlobalId { get; set; }
        /// <summary>
        /// Add-ins reuse ProductInLineModel, so each one carries the same product, format, Vat and
        /// cost fields as Main. Addins and RemovedIngredients are tagged IgnoreIfEmpty, while
        /// TicketModel's Lines and Payments arrays are not.
        /// </summary>
        [SerializeAsArray(ElementName = "Addin", IgnoreIfEmpty = true)]
        public XOptional<ProductInLineModel[]> Addins { get; set; }
        [SerializeAsArray(ElementName = "Ingredient", IgnoreIfEmpty = true)]
        public XOptional<RemovedIngredientModel[]> RemovedIngredients { get; set; }
        [SerializeAsChild]
        public XOptional<string> Notes { get; set; }
        public XOptional<int> PriceListId { get; set; }
    }
    /// <summary>
    /// A removed ingredient is identified only by its product id.
    /// </summary>
    public class RemovedIngredientModel
    {
        public int ProductId { get; set; }
    }
    /// <summary>
    /// Product data held on a line: sale format and its ratio, price, Vat and surcharge rates, a
    /// nullable cost, and optional family, lot, size and color fields.
    /// </summary>
    public class ProductInLineModel
    {
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public int SaleFormatId { get; set; }
        public string SaleFormatName { get; set; }
        public decimal SaleFormatRatio { get; set; }
        public string MainBarcode { get; set; }
        public decimal ProductPrice { get; set; }
        public int VatId { get; set; }
        public decimal VatRate { get; set; }
        public decimal SurchargeRate { get; set; }
        public decimal? ProductCostPrice { get; set; }
        public XOptional<string> MenuGroup { get; set; }
        public int? PreparationTypeId { get; set; }
        public XOptional<string> PreparationTypeName { get; set; }
        public XOptional<string> PLU { get; set; }
        public XOptionalNullable<int> FamilyId { get; set; }
        public XOptional<string> FamilyName { get; set; }
        public XOptional<int> LotId { get; set; }
        public XOptional<string> LotNumber { get; set; }
        public XOptional<int> SizeId { get; set; }
        public XOptional<int> ColorId { get; set; }
    }
    /// <summary>
    /// Core of the sales documents. SalesOrderModel, DeliveryNoteModel and InvoiceItemModel each
    /// embed one through a Ticket property tagged SerializeInline. It holds lines, payments, offers
    /// and discounts, along with optional totals, customer, suggested tip, service charge and
    /// loyalty data.
    /// </summary>
    public class TicketModel
    {
        public XOptional<string> GlobalId { get; set; }
        [SerializeAsNoWrite]
        public string DocumentReference { get; set; }
        /// <summary>
        /// BusinessDay is a non-nullable DateTime tagged SerializeAsDate, while Date is a DateTime?
        /// with no attribute.
        /// </summary>
        [SerializeAsDate]
        public DateTime BusinessDay { get; set; }
        public XOptionalNullable<int> Guests { get; set; }
        public DateTime? Date { get; set; }
        public UserInDocumentModel User { get; set; }
        public PosInDocumentModel Pos { get; set; }
        public SaleCenterInDocumentModel SaleCenter { get; set; }
        public XOptional<TicketSuggestedTipModel> SuggestedTip { get; set; }
        public XOptional<ServiceChargeModel> ServiceCharge { get; set; }
        [SerializeAsNoWrite]
        public XOptional<CustomerInDocumentModel> Customer { get; set; }
        /// <summary>
        /// Lines and Payments are plain arrays, while Offers is wrapped in XOptional.
        /// </summary>
        [SerializeAsArray(ElementName = "Line")]
        public TicketLineModel[] Lines { get; set; }
        public DiscountsInDocumentModel Discounts { get; set; }
        [SerializeAsArray(ElementName = "Payment")]
        public PaymentInDocumentModel[] Payments { get; set; }
        [SerializeAsArray(ElementName = "Offer")]
        public XOptional<TicketOfferModel[]> Offers { get; set; }
        public bool VatIncluded { get; set; }
        /// <summary>
        /// Points to a sales order by Serie and Number, the same pair SalesOrderModel carries.
        /// </summary>
        public XOptional<RelatedSalesOrderModel> RelatedSalesOrder { get; set; }
        public XOptional<DocumentTotalsModel> Totals { get; set; }
        public XOptional<LoyaltyInfoModel> LoyaltyProgram { get; set; }
    }
    public class TicketOfferModel
    {
        public int Id { get; set; }
    }
    public class RelatedSalesOrderModel
    {
        public string Serie { get; set; }
        public int Number { get; set; }
    }
    /// <summary>
    /// A sales order identified by Serie and Number. It has a status string, an optional type and
    /// delivery date, a customer, an optional delivery address, and the Ticket that holds its lines
    /// and payments.
    /// </summary>
    [SerializeAs("SalesOrder")]
    public class SalesOrderModel
    {
        public string Serie { get; set; }
        public int Number { get; set; }
        public XOptional<SalesOrderType> Type { get; set; }
        public XOptionalNullable<DateTime> DeliveryDate { get; set; }
        public string Status { get; set; }
        public XOptional<DocumentModelAutoPrepare> AutoPrepare { get; set; }
        public XOptional<DocumentModelAutoPrint> AutoPrint { get; set; }
        /// <summary>
        /// The customer is not wrapped in XOptional here, unlike TicketModel.Customer and
        /// InvoiceModel.Customer.
        /// </summary>
        public CustomerInDocumentModel Customer { get; set; }
        public XOptional<DeliveryAddressModel> DeliveryAddress { get; set; }
        public PosInDocumentModel Pos { get; set; }
        public XOptional<WorkplaceInDocumentModel> Workplace { get; set; }
        public UserInDocumentModel User { get; set; }
        public SaleCenterInDocumentModel SaleCenter { get; set; }
        [SerializeAsChild]
        public XOptional<string> Notes { get; set; }
        public XOptional<string> CustomerDocumentNumber { get; set; }
        [SerializeInline]
        public TicketModel Ticket { get; set; }
        public XOptional<bool> ScheduledPreparation { get; set; }
        public XOptionalNullable<DateTime> ProcessedDate { get; set; }
        public XOptional<bool> ProcessPayments { get; set; }
    }
    /// <summary>
    /// Refers to a delivery note by the same Serie and Number pair that DeliveryNoteModel carries.
    /// Both DeliveryNoteModel and InvoiceItemModel use it.
    /// </summary>
    [SerializeAs("RelatedDeliveryNote")]
    public class RelatedDeliveryNoteModel
    {
        public string Serie { get; set; }
        public int Number { get; set; }
    }
    /// <summary>
    /// Has the fields of SalesOrderModel except Type, DeliveryDate, ScheduledPreparation and
    /// ProcessPayments, and adds an optional RelatedDeliveryNote.
    /// </summary>
    [SerializeAs("DeliveryNote")]
    public class DeliveryNoteModel
    {
        public string Serie { get; set; }
        public int Number { get; set; }
        public string Status { get; set; }
        public XOptional<DocumentModelAutoPrepare> AutoPrepare { get; set; }
        public XOptional<DocumentModelAutoPrint> AutoPrint { get; set; }
        public CustomerInDocumentModel Customer { get; set; }
        public XOptional<DeliveryAddressModel> DeliveryAddress { get; set; }
        public PosInDocumentModel Pos { get; set; }
        public XOptional<WorkplaceInDocumentModel> Workplace { get; set; }
        public UserInDocumentModel User { get; set; }
        public SaleCenterInDocumentModel SaleCenter { get; set; }
        [SerializeAsChild]
        public XOptional<string> Notes { get; set; }
        public XOptional<string> CustomerDocumentNumber { get; set; }
        [SerializeInline]
        public TicketModel Ticket { get; set; }
        public XOptional<RelatedDeliveryNoteModel> RelatedDeliveryNote { get; set; }
        public XOptionalNullable<DateTime> ProcessedDate { get; set; }
    }
    /// <summary>
    /// One item of an invoice, wrapping a Ticket. ContentType is a free string, Serie and Number
    /// are optional here, and the item can point to a delivery note.
    /// </summary>
    [SerializeAs("InvoiceItem")]
    public class InvoiceItemModel
    {
        public string ContentType { get; set; }
        public XOptional<string> Serie { get; set; }
        public XOptional<int> Number { get; set; }
        public PosInDocumentModel Pos { get; set; }
        public UserInDocumentModel User { get; set; }
        public XOptional<DeliveryAddressModel> DeliveryAddress { get; set; }
        public XOptional<RelatedDeliveryNoteModel> RelatedDeliveryNote { get; set; }
        public XOptional<string> CustomerDocumentNumber { get; set; }
        [SerializeInline]
        public TicketModel Ticket { get; set; }
    }
    [SerializeAs("RelatedInvoice")]
    public class RelatedInvoiceModel
    {
        public string Serie { get; set; }
        public int Number { get; set; }
    }
    /// <summary>
    /// An invoice with Serie and Number, a business day and a timestamp, an optional customer, and
    /// an Item array in which each item carries its own ticket. Its Payments array is separate from
    /// the Payments arrays inside those tickets.
    /// </summary>
    [SerializeAs("Invoice")]
    public class InvoiceModel
    {
        public string Serie { get; set; }
        public int Number { get; set; }
        [SerializeAsDate]
        public DateTime BusinessDay { get; set; }
        public bool VatIncluded { get; set; }
        public int PrintCount { get; set; }
        [SerializeAsDateTime]
        public DateTime Date { get; set; }
        public XOptional<DocumentModelAutoPrepare> AutoPrepare { get; set; }
        public XOptional<DocumentModelAutoPrint> AutoPrint { get; set; }
        public XOptional<CustomerInDocumentModel> Customer { get; set; }
        public PosInDocumentModel Pos { get; set; }
        public XOptional<WorkplaceInDocumentModel> Workplace { get; set; }
        public UserInDocumentModel User { get; set; }
        /// <summary>
        /// RelatedInvoice, DocumentType and RefundSource are all optional. RefundSource uses
        /// XOptionalNullable, like the cost prices on lines.
        /// </summary>
        public XOptional<RelatedInvoiceModel> RelatedInvoice { get; set; }
        public XOptional<DocumentType> DocumentType { get; set; }
        public XOptionalNullable<RefundSource> RefundSource { get; set; }
        [SerializeAsArray(ElementName = "Item")]
        public InvoiceItemModel[] InvoiceItems { get; set; }
        [SerializeAsArray(ElementName = "Payment")]
        public PaymentInDocumentModel[] Payments { get; set; }
        public XOptional<DocumentTotalsModel> Totals { get; set; }
        public XOptional<bool> FixTotalToPayments { get; set; }
        /// <summary>
        /// Tagged SerializeAsChild, like the Notes properties and
        /// PaymentInDocumentModel.ExtraInformation.
        /// </summary>
        [SerializeAsChild]
        public XOptional<string> TicketBAIData { get; set; }
        public XOptionalNullable<DateTime> ProcessedDate { get; set; }
        public XOptional<string> URL { get; set; }
    }
    public class WorkplaceInDocumentModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
    /// <summary>
    /// Loyalty data on a ticket: a member id string and an array of rewards whose elements are
    /// named Reward.
    /// </summary>
    public class LoyaltyInfoModel
    {
        public string MemberId { get; set; }

        [SerializeAsArray(ElementName = "Reward")]
        public RewardModel[] Rewards { get; set; }
    }
    /// <summary>
    /// Value and Code are both optional, so a reward may carry either, both or neither alongside
    /// its Type.
    /// </summary>
    public class RewardModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public RewardType Type { get; set; }
        public XOptional<decimal> Value { get; set; }
        public XOptional<string> Code { get; set; }
    }

}
