/*
 * Defines the statistics snapshot carried by a status notification. A Stats root holds a company
 * record and arrays of figures per area: points of sale, occupancy, cash movements, sales by
 * group, day, month and hour, stock, purchases, users, attendance, open tickets, cash controls and
 * payment methods. StatusNotification holds a Stats instance and exposes it as XML text through
 * RawData, so the whole snapshot travels as one string property. All other types here are plain
 * property bags whose XML shape is set by XmlSerializer attributes.
 */
using System;
using CALVILIO.POS.Infrastructure.System;
using System.Xml.Serialization;

namespace CALVILIO.POS.Infrastructure.Proxies
{
    /// <summary>
    /// Each array is written as a wrapper element named after the property, with one child per item
    /// under the XmlArrayItem name. For example, TopProducts with three items becomes
    /// &lt;TopProducts&gt; holding three &lt;Product&gt; elements. A null array is left out of the
    /// XML.
    /// </summary>
    public class Stats
    {
        public DateTime GenerationDateTime { get; set; }
        public CompanyStats Company { get; set; }

        [XmlArrayItem("PointOfSale")]
        public PointOfSaleStats[] PointsOfSale { get; set; }

        [XmlArrayItem("OccupancyRate")]
        public OccupancyRateStats[] OccupancyRates { get; set; }

        [XmlArrayItem("CashTransaction")]
        public CashTransactionStats[] CashTransactions { get; set; }

        [XmlArrayItem("MajorGroup")]
        public MajorGroupSalesStats[] MajorGroupSales { get; set; }

        /// <summary>
        /// The item name Product differs from the type name ProductStats. Renaming any XmlArrayItem
        /// changes both the XML that RawData produces and the XML it accepts back.
        /// </summary>
        [XmlArrayItem("Product")]
        public ProductStats[] TopProducts { get; set; }

        [XmlArrayItem("DaySales")]
        public DaySalesStats[] DailySales { get; set; }

        [XmlArrayItem("MonthSales")]
        public MonthSalesStats[] MonthlySales { get; set; }

        [XmlArrayItem("HourSales")]
        public HourSalesStats[] HourlySales { get; set; }

        [XmlArrayItem("TableCompanions")]
        public TableCompanionStats[] TableCompanionsSummary { get; set; }

        [XmlArrayItem("PendingAmount")]
        public PendingAmountStats[] PendingAmounts { get; set; }

        [XmlArrayItem("PurchaseOrder")]
        public PurchaseOrderStats[] PurchaseOrdersSummary { get; set; }

        [XmlArrayItem("IncomingDeliveryNote")]
        public IncomingDeliveryNoteStats[] IncomingDeliveryNotesSummary { get; set; }

        [XmlArrayItem("LowStock")]
        public LowStocksStats[] LowStocks { get; set; }

        [XmlArrayItem("WarehouseValue")]
        public WarehouseStockValueStats[] WarehouseValues { get; set; }

        /// <summary>
        /// Several properties share their element type's name, but the XML uses the item names:
        /// User, OpenedTicket, CashControl, WorkingPeriod and PaymentMethod.
        /// </summary>
        [XmlArrayItem("User")]
        public UserStats[] UserStats { get; set; }

        [XmlArrayItem("OpenedTicket")]
        public OpenedTicketStats[] OpenedTicketStats { get; set; }

        [XmlArrayItem("CashControl")]
        public CashControlStats[] CashControlStats { get; set; }

        /// <summary>
        /// AttendanceStats items are written as WorkingPeriod elements.
        /// </summary>
        [XmlArrayItem("WorkingPeriod")]
        public AttendanceStats[] AttendanceStats { get; set; }

        [XmlArrayItem("PaymentMethod")]
        public PaymentMethodStats[] PaymentMethodStats { get; set; }
    }

    /// <summary>
    /// Each sales series pairs a whole DateTime key with an amount. Day, month or hour granularity
    /// is not enforced here and depends on the values put in.
    /// </summary>
    public class DaySalesStats
    {
        public DateTime Day { get; set; }
        public decimal Amount { get; set; }
    }

    public class MonthSalesStats
    {
        public DateTime Month { get; set; }
        public decimal Amount { get; set; }
    }

    public class HourSalesStats
    {
        public DateTime Hour { get; set; }
        public decimal Amount { get; set; }
    }

    /// <summary>
    /// IsNullable = true writes a null string as an element marked xsi:nil="true" instead of
    /// omitting it.
    /// </summary>
    public class CompanyStats
    {
        [XmlElement(IsNullable = true)]
        public string FiscalName { get; set; }

        [XmlElement(IsNullable = true)]
        public string Cif { get; set; }
    }

    /// <summary>
    /// Every member besides Name is a nullable value type, so each may be absent for a given point
    /// of sale.
    /// </summary>
    public class PointOfSaleStats
    {
        [XmlElement(IsNullable = true)]
        public string Name { get; set; }

        public DateTime? BusinessDay { get; set; }

        public DateTime? OpenAt { get; set; }

        [XmlElement(IsNullable = true)]
        public string OpenBy { get; set; }

        public decimal? InitialAmount { get; set; }

        public decimal? CurrentAmount { get; set; }

        public int? TicketCount { get; set; }

        public decimal? TotalSales { get; set; }

        public DateTime? ClosedAt { get; set; }

        [XmlElement(IsNullable = true)]
        public string ClosedBy { get; set; }

        public decimal? ClosedAmount { get; set; }

        public decimal? DiscrepancyAmount { get; set; }
    }

    /// <summary>
    /// Percentage and PendingAmount are stored as given; nothing here derives them from Locations
    /// and InUse.
    /// </summary>
    public class OccupancyRateStats
    {
        [XmlElement(IsNullable = true)]
        public string SaleCenter { get; set; }

        public int Locations { get; set; }

        public int InUse { get; set; }

        public decimal Percentage { get; set; }

        public decimal PendingAmount { get; set; }
    }

    public class CashTransactionStats
    {
        [XmlElement(IsNullable = true)]
        public string PointOfSale { get; set; }

        [XmlElement(IsNullable = true)]
        public string User { get; set; }

        public DateTime DateTime { get; set; }

        public decimal Amount { get; set; }

        [XmlElement(IsNullable = true)]
        public string Provider { get; set; }

        [XmlElement(IsNullable = true)]
        public string Description { get; set; }
    }

    public class ProductStats
    {
        [XmlElement(IsNullable = true)]
        public string Name { get; set; }

        public decimal Quantity { get; set; }
    }

    /// <summary>
    /// Name has no IsNullable setting, so a null name is omitted from the XML rather than written
    /// as nil, unlike the strings in the classes above.
    /// </summary>
    public class MajorGroupSalesStats
    {
        public string Name { get; set; }

        public decimal Quantity { get; set; }

        public decimal NetAmount { get; set; }

        public decimal GrossAmount { get; set; }

        public decimal CostPrice { get; set; }
    }

    public class TableCompanionStats
    {
        public string SaleCenter { get; set; }
        public int TableCompanionCount { get; set; }
        public decimal AvgTableCompanionNetAmount { get; set; }
    }

    public class PurchaseOrderStats
    {
        public string Supplier { get; set; }
        /// <summary>
        /// Status is a plain int; its values are not mapped to names in this file.
        /// </summary>
        public int Status { get; set; }
        public string Document { get; set; }
        public string Warehouse { get; set; }
        public int NumberOfLines { get; set; }
        public decimal Total { get; set; }
    }

    public class IncomingDeliveryNoteStats
    {
        public string Supplier { get; set; }
        public string Document { get; set; }
        public string Warehouse { get; set; }
        public int NumberOfLines { get; set; }
        public decimal Total { get; set; }
    }

    public class PendingAmountStats
    {
        public string Description { get; set; }
        public decimal NetAmount { get; set; }
        public int OperationCount { get; set; }
    }

    public class LowStocksStats
    {
        public string ProductName { get; set; }
        public decimal MinStock { get; set; }
        public decimal MaxStock { get; set; }
        public decimal CurrentStock { get; set; }
        public string Warehouse { get; set; }
        public decimal PendingStock { get; set; }
    }

    public class WarehouseStockValueStats
    {
        public string Warehouse { get; set; }
        public string MajorGroup { get; set; }
        public decimal StockValue { get; set; }
    }

    public class UserStats
    {
        public string User { get; set; }
        public DateTime FirstActivity { get; set; }
        public DateTime LastActivity { get; set; }
        public int InvitationsCount { get; set; }
        public decimal InvitationsQuantity { get; set; }
        public decimal InvitationsTotal { get; set; }
        public int CancellationCount { get; set; }
        public int RefundCount { get; set; }
        public int SalesCount { get; set; }
        public decimal SalesNetAmount { get; set; }
        public int DiscountsCount { get; set; }
        public decimal DiscountsTotal { get; set; }
        public int LineCancellationsCount { get; set; }
        public decimal LineCancellationsQuantity { get; set; }
        public decimal LineCancellationsTotal { get; set; }
    }

    public class AttendanceStats
    {
        public string User { get; set; }
        public DateTime In { get; set; }
        public DateTime? Out { get; set; }
        public decimal? WorkedHours { get; set; }
    }
    /// <summary>
    /// The only class here marked Serializable. The attribute concerns runtime serializers;
    /// XmlSerializer does not use it.
    /// </summary>
    [Serializable]
    public class OpenedTicketStats
    {
        public int Id { get; set; }
        public int SaleCenterId { get; set; }
        public string SaleCenterName { get; set; }
        public string FriendlyName { get; set; }
        public decimal NetAmount { get; set; }
        public decimal PendingAmount { get; set; }
        /// <summary>
        /// The preview is held as base64 text, so binary data fits in a string element.
        /// </summary>
        public string PreviewAsBase64 { get; set; }
    }

    public class CashControlStats
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public decimal CurrentAmount { get; set; }
    }

    public class PaymentMethodStats
    {
        public string MethodName { get; set; }
        public int PaymentCount { get; set; }
        public decimal Amount { get; set; }
    }
    public class StatusNotification : Notification
    {
        /// <summary>
        /// Starts with an empty Stats, so RawData has an instance to serialize until Stats is
        /// replaced.
        /// </summary>
        public StatusNotification()
        {
            Stats = new Stats();
        }

        /// <summary>
        /// Recomputed on every access. The getter serializes the current Stats, so later changes to
        /// Stats show up. The setter replaces Stats with a newly deserialized object.
        /// </summary>
        public string RawData
        {
            get { return XmlSerializer<Stats>.Serialize(Stats); }
            set { Stats = XmlSerializer<Stats>.Deserialize(value); }
        }

        /// <summary>
        /// XmlIgnore keeps Stats out of the notification's own XML, so its data is carried only
        /// through RawData.
        /// </summary>
        [XmlIgnore]
        public Stats Stats { get; set; }
    }
}
