/*
 * Holds one row of sales analytics: the business day and its year, month, week and weekday parts,
 * the product grouping, quantity and money columns, the point of sale, user, pricing and customer
 * context, and the document the line came from. The constructor sets every string empty, every
 * number zero, BusinessDay to DateTime.MinValue and DocumentIsDeliveryNote to false, so a row
 * built from partial data has no nulls. The date parts are stored apart from BusinessDay and are
 * not computed from it here.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class SalesAnalyticsDTO
    {
        public SalesAnalyticsDTO()
        {
            BusinessDay = DateTime.MinValue;
            Year = 0;
            Month = 0;
            WeekOfYear = 0;
            DayOfWeek = 0;
            MajorGroup = string.Empty;
            Family = string.Empty;
            Categories = string.Empty;
            Product = string.Empty;
            SaleFormat = string.Empty;
            Quantity = 0M;
            Gross = 0M;
            Net = 0m;
            Cost = 0M;
            // Margin is stored as given; nothing here computes it from Net and Cost, so a caller
            // that changes either must set Margin too.
            Margin = 0M;
            LineType = string.Empty;
            Workplace = string.Empty;
            PosGroup = string.Empty;
            Pos = string.Empty;
            SaleCenter = string.Empty;
            User = string.Empty;
            UserProfile = string.Empty;
            PriceList = string.Empty;
            Offer = string.Empty;
            Discount = string.Empty;
            TimeFrame = string.Empty;
            Customer = string.Empty;
            CustomerType = string.Empty;
            DocumentId = 0;
            DocumentNumber = string.Empty;
            // A row counts as not coming from a delivery note unless the mapper sets this flag to
            // true.
            DocumentIsDeliveryNote = false;
        }

        public DateTime BusinessDay { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public int WeekOfYear { get; set; }
        public int DayOfWeek { get; set; }
        public string MajorGroup { get; set; }
        public string Family { get; set; }
        public string Categories { get; set; }
        public string Product { get; set; }
        public string SaleFormat { get; set; }
        public decimal Quantity { get; set; }
        public decimal Gross { get; set; }
        public decimal Net { get; set; }
        public decimal Cost { get; set; }
        public decimal Margin { get; set; }
        public string LineType { get; set; }
        public string Workplace { get; set; }
        public string PosGroup { get; set; }
        public string Pos { get; set; }
        public string SaleCenter { get; set; }
        public string User { get; set; }
        public string UserProfile { get; set; }
        public string PriceList { get; set; }
        public string Offer { get; set; }
        public string Discount { get; set; }
        public string TimeFrame { get; set; }
        public string Customer { get; set; }
        public string CustomerType { get; set; }
        public int DocumentId { get; set; }
        public string DocumentNumber { get; set; }
        public bool DocumentIsDeliveryNote { get; set; }
    }
}
