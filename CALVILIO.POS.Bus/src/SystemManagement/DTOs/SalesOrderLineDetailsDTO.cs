/*
 * Holds one sales order line as a flat row. The row repeats the order's day, series, number,
 * invoice, point of sale, location and customer data beside the line's own product, quantity,
 * price, discount, tax and amount figures. It has only a constructor and settable properties, with
 * no derived values, no equality override and nothing that checks how the figures relate.
 * GrossAmount and NetAmount therefore hold whatever is assigned to them. The constructor leaves no
 * string null and sets every number to 0, every plain date to DateTime.MinValue and IsLine to
 * true. It sets the four enums to Standard, Pending, Standard and New.
 */
using CALVILIO.POS.Common.Ordering;
using System;
using CALVILIO.POS.Common.Restaurant;
using System.Web;


namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// One sales order line, flattened with its order, customer and location data for listing and
    /// reporting.
    /// </summary>
    public class SalesOrderLineDetailsDTO
    {
        
        /// <summary>
        /// Unlike SalesOrderInListDTO, this row has no nullable members, so a line without an
        /// invoice shows an empty InvoiceSerie and an InvoiceNumber of 0 rather than null.
        /// </summary>
        public SalesOrderLineDetailsDTO()
        {
            Id = 0;
            // BusinessDay and SalesOrderCreationDate are not nullable, so an unfilled row holds
            // DateTime.MinValue and sorts before every real date.
            BusinessDay = DateTime.MinValue;
            Serie = string.Empty;
            Number = 0;
            Workplace = string.Empty;
            // The invoice series and number are kept as raw parts. No formatted serial number is
            // derived here, unlike InvoiceSerialNumber in SalesOrderInListDTO.
            InvoiceSerie = string.Empty;
            InvoiceNumber = 0;
            PosId = 0;
            Pos = string.Empty;
            SaleCenter = string.Empty;
            SaleLocation = string.Empty;
            SalesOrderCreationDate = DateTime.MinValue;
            CustomerFiscalName = string.Empty;
            CustomerCif = string.Empty;
            User = string.Empty;
            // LineType starts at SoldProductType.Standard and IsLine at true, so a fresh row reads
            // as an ordinary line until both are set otherwise.
            LineType = SoldProductType.Standard;
            // IsLine starts true and LineType starts at Product. Status starts Pending, unlike
            // SalesOrderInListDTO.
            IsLine = true;
            MajorGroup = string.Empty;
            Family = string.Empty;
            SaleFormatId = 0;
            SaleFormat = string.Empty;
            Quantity = 0;
            // Prices, percentages and amounts are decimal, so summing many rows keeps exact
            // base-ten cents without binary floating-point drift.
            CostPrice = 0;
            ProductPrice = 0;
            // DiscountPercentage and CashDiscount have no rule tying them together, so both can be
            // nonzero on the same line.
            DiscountPercentage = 0;
            CashDiscount = 0;
            OfferCode = string.Empty;
            DiscountCode = string.Empty;
            // Percentages and amounts start at 0, and strings start empty rather than null.
            VatPercentage = 0; 
            SurchargePercentage = 0;
            GrossAmount = 0;
            NetAmount = 0;
            Status = SalesOrderStatus.Pending;

            // Ticket-level discounts are held apart from the line's own DiscountPercentage and
            // CashDiscount.
            TicketCashDiscount = 0;
            TicketDiscountPercentage = 0;

            CustomerCity = "";
            CustomerRegion = "";
            CustomerStreet = "";
            CustomerZipCode = "";       
            CustomerAccountCode = "";   

            // Type and DeliveryStatus start at the same Standard and New values as in
            // SalesOrderInListDTO, so fresh rows of both kinds agree on these two fields.
            Type = SalesOrderType.Standard;

            DeliveryStatus = DeliveryStatus.New;
            DeliveryPerson = "";
            CustomerCountryCode = "";
        }


        public int                  Id                          { get; set; }
        public DateTime             BusinessDay                 { get; set; }
        public string               Serie                       { get; set; }
        public int                  Number                      { get; set; }
        public string               Workplace                   { get; set; }
        public string               InvoiceSerie                { get; set; }
        public int                  InvoiceNumber               { get; set; }
        public int                  PosId                       { get; set; }
        public string               Pos                         { get; set; }
        public string               SaleCenter                  { get; set; }
        public string               SaleLocation                { get; set; }
        public DateTime             SalesOrderCreationDate      { get; set; }
        public string               CustomerFiscalName          { get; set; }
        public string               CustomerCif                 { get; set; }
        public string               User                        { get; set; }

        /// <summary>
        /// LineType and IsLine are set independently, and nothing here keeps them consistent with
        /// each other.
        /// </summary>
        public SoldProductType      LineType                    { get; set; }
        public bool                 IsLine                      { get; set; }
        public string               MajorGroup                  { get; set; }
        public string               Family                      { get; set; }
        public int                  SaleFormatId                { get; set; }
        public string               SaleFormat                  { get; set; }
        /// <summary>
        /// Quantity is decimal, so fractional quantities such as 0.5 fit without rounding.
        /// </summary>
        public decimal              Quantity                    { get; set; }
        public decimal              CostPrice                   { get; set; }
        public decimal              ProductPrice                { get; set; }
        public decimal              DiscountPercentage          { get; set; }
        public decimal              CashDiscount                { get; set; }
        public string               OfferCode                   { get; set; }
        public string               DiscountCode                { get; set; }
        /// <summary>
        /// VatPercentage and SurchargePercentage start at 0, so an unfilled row reports no tax and
        /// no surcharge rather than an unknown rate.
        /// </summary>
        public decimal              VatPercentage               { get; set; } 
        public decimal              SurchargePercentage         { get; set; }
        public decimal              GrossAmount                 { get; set; }
        public decimal              NetAmount                   { get; set; }
        public SalesOrderStatus     Status                      { get; set; }
        
        public decimal              TicketCashDiscount          { get; set; }
        public decimal              TicketDiscountPercentage    { get; set; }

        /// <summary>
        /// The customer address fields start as empty strings, like CustomerFiscalName and
        /// CustomerCif, so the row can be printed or exported without null checks.
        /// </summary>
        public string               CustomerCity				{ get; set; }
        public string               CustomerRegion				{ get; set; }
        public string               CustomerStreet				{ get; set; }
        public string               CustomerZipCode             { get; set; }       
        public string               CustomerAccountCode         { get; set; }
        public SalesOrderType       Type                        { get; set; }
        
        public DeliveryStatus       DeliveryStatus              { get; set; }
        
        public string               DeliveryPerson              { get; set; }
        public string               CustomerCountryCode         { get; set; }

    }
}
