/*
 * Holds one sales order as a flat list row. It carries the order's creation and completion points,
 * customer, invoice, delivery and location data, and derives three values from the stored ones.
 * InvoiceSerialNumber and SalesOrderSerialNumber join a series to a six-digit padded number.
 * PendingAmount subtracts PaidAmount from TotalAmount, but only when Status is Completed. The
 * constructor gives every string an empty value and every plain date DateTime.MinValue, so the
 * derived getters read defined values on a fresh instance. The nullable dates and TableCompanions
 * start null.
 */
using CALVILIO.POS.Common.Ordering;
using System;

using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// Row for the sales order list. It also carries the derived serial numbers and pending amount.
    /// </summary>
    public class SalesOrderInListDTO
    {
        /// <summary>
        /// TotalAmount and PaidAmount are not set here, so they start at 0. With Status at
        /// Completed, a new instance reports a PendingAmount of 0 - 0 = 0.
        /// </summary>
        public SalesOrderInListDTO()
        {
            Id = 0;
            SalesOrderSerie = "";
            SalesOrderNumber = 0;
            // BusinessDay and CreationDate are not nullable, so a new instance carries
            // DateTime.MinValue in them, while CompletionDate and DeliveryDate carry null.
            BusinessDay = DateTime.MinValue;
            PaymentMethod = string.Empty;
            CreationPos = string.Empty;
            CreationUser = string.Empty;
            CreationDate = DateTime.MinValue;
            // Status starts Closed here, while SalesOrderLineDetailsDTO starts at Pending.
            Status = SalesOrderStatus.Completed;
            CompletionPos = string.Empty;
            CompletionUser = string.Empty;
            CompletionDate = null;
            CustomerId = 0;
            CustomerCif = "";
            CustomerFiscalName = "";
            CustomerContact = "";
            CustomerEmail = "";
            CustomerPhone = "";
            // InvoiceSerie starts empty, so InvoiceSerialNumber returns an empty string until a
            // series is set, even though InvoiceNumber is 0.
            InvoiceSerie = "";
            InvoiceNumber = 0;
            TicketId = 0;
            Notes = "";
            DeliveryDate = null;

            CompletionPosId = 0;
            CreationPosId = 0;
            IsForTraining = false;

            SaleCenter = string.Empty;
            SaleLocation = string.Empty;
            Workplace = string.Empty;

            InvoiceId = 0;

            CustomerStreet = "";
            CustomerCity = "";
            CustomerZipCode = "";
            CustomerRegion = "";
            CustomerAccountCode = "";
            CustomerBusinessName = string.Empty;

            // Type and DeliveryStatus are set explicitly rather than left to their enums' first
            // declared values, so reordering those enums does not change a new row's defaults.
            Type = SalesOrderType.Standard;

            DeliveryStatus = DeliveryStatus.New;
            DeliveryPerson = "";
            CustomerCountryCode = "";

            // Null here means no companion count was given, as opposed to a count of 0.
            TableCompanions = null;

            CustomerDocumentNumber = string.Empty;
        }



        public int                  Id                      { get; set; }
        public DateTime             BusinessDay             { get; set; }
        public string               PaymentMethod           { get; set; }
        public string               CreationPos             { get; set; }
        public string               CreationUser            { get; set; }
        public DateTime             CreationDate            { get; set; }
        public SalesOrderStatus     Status                  { get; set; }
        public string               CompletionPos           { get; set; }
        public string               CompletionUser          { get; set; }
        /// <summary>
        /// Stays null until the order is completed.
        /// </summary>
        public DateTime?            CompletionDate          { get; set; }
        /// <summary>
        /// These two amounts are the only inputs of PendingAmount, and no setter here checks that
        /// PaidAmount stays within TotalAmount.
        /// </summary>
        public decimal              TotalAmount             { get; set; }
        public decimal              PaidAmount              { get; set; }

        
        public string               CustomerFiscalName      { get; set; }
        public string               CustomerCif             { get; set; }
        public string               CustomerContact         { get; set; }
        public string               CustomerEmail           { get; set; }
        public string               CustomerPhone           { get; set; }

        public string               InvoiceSerie            { get; set; }
        public int                  InvoiceNumber           { get; set; }

        public int                  TicketId                { get; set; }

        public string               Notes                   { get; set; }

        public DateTime?            DeliveryDate            { get; set; }
        
        public string SalesOrderSerie { get; set; }
        public int SalesOrderNumber { get; set; }

        public int CreationPosId { get; set; }
        public int CompletionPosId { get; set; }
        public int CustomerId { get; set; }

        public bool IsForTraining { get; set; }
        
        public string SaleCenter      { get; set; }
        public string SaleLocation    { get; set; }
        public string Workplace       { get; set; }

        public int InvoiceId { get; set; }

        public string CustomerAccountCode   { get; set; }
        public string CustomerBusinessName  { get; set; }

        public SalesOrderType Type          { get; set; }

        public DeliveryStatus DeliveryStatus    { get; set; }

        public string         CustomerStreet    { get; set; }
        public string         CustomerCity      { get; set; }      
        public string         CustomerZipCode   { get; set; }      
        public string         CustomerRegion    { get; set; }
        public string         DeliveryPerson    { get; set; }
        public string         CustomerCountryCode	{ get; set; }

        /// <summary>
        /// Empty when there is no invoice series, whatever InvoiceNumber holds. Series "A" with
        /// number 42 gives "A/000042". D6 pads but never cuts, so 1234567 gives "A/1234567".
        /// </summary>
        public string         InvoiceSerialNumber
        {
            get
            {
                // IsNullOrEmpty makes a null series behave like an empty one, so null also gives
                // "" rather than "/000042". A negative number keeps its sign inside the padding:
                // series "A" with -5 gives "A/-000005".
                if(!string.IsNullOrEmpty(InvoiceSerie))
                    return $"{InvoiceSerie}/{InvoiceNumber:D6}";

                return "";
            }
        }

        /// <summary>
        /// Always formatted, even with an empty series. Series "" with number 5 gives "/000005".
        /// </summary>
        public string         SalesOrderSerialNumber
        {
            get
            {
                // string.Format writes a null SalesOrderSerie as nothing, so a null series and an
                // empty one both give a leading slash, as in "/000007".
                return string.Format("{0}/{1:D6}", SalesOrderSerie, SalesOrderNumber);
            }
        }

        /// <summary>
        /// Only a Closed order reports a pending amount; any other status gives 0. Closed with
        /// total 50 and paid 30 gives 20. Overpayment makes it negative.
        /// </summary>
        public decimal		PendingAmount
        {
            get
            {
                // Status is compared with Completed alone, so an order in any other status,
                // Pending included, reports 0 even when PaidAmount is below TotalAmount. For
                // example, a Pending order with total 50 and paid 30 gives 0, not 20.
                if(Status != SalesOrderStatus.Completed)
                    return 0;

                return TotalAmount-PaidAmount;
            }
        }

        public int? TableCompanions { get; set; }

        public string CustomerDocumentNumber { get; set; }
        
    }
}
