/*
 * Summarizes an issued invoice: its type, serial number, buyer, amounts, business day, content
 * type, refund flag, point-of-sale identity and item count. The constructor makes it a standard
 * invoice holding a single ticket, with zero amounts and DateTime.MinValue as the business day.
 */
using System;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class InvoiceDTO
    {
        public InvoiceDTO()
        {
            Id = 0;
            Type = DocumentType.StandardInvoice;
            SerialNumber = new SerialNumberDTO();
            Customer = new BuyerCustomerDTO();
            NetAmount = 0;
            ClosingAmountToPay = 0;
            BusinessDay = DateTime.MinValue;
            ContentType = InvoiceContentType.SingleTicket;
            IsRefund = false;
            PosId = 0;
            PosName = String.Empty;
            HasTicketBAIData = false;
            // TableCompanions is nullable and starts null, so an unknown companion count stays
            // distinct from a count of zero.
            TableCompanions = null;
            ItemsCount = 0;
        }

        public int Id { get; set; }
        public DocumentType Type { get; set; }
        public SerialNumberDTO SerialNumber { get; set; }
        public BuyerCustomerDTO Customer { get; set; }
        public decimal NetAmount { get; set; }
        public DateTime BusinessDay { get; set; }
        public InvoiceContentType ContentType { get; set; }
        public bool IsRefund { get; set; }
        public decimal ClosingAmountToPay { get; set; }
        public int PosId { get; set; }
        public string PosName { get; set; }
        public bool HasTicketBAIData { get; set; }
        /// <summary>
        /// The constructor does not set HasVerifactuData, so it starts at the bool default, false.
        /// </summary>
        public bool HasVerifactuData { get; set; }
        public int? TableCompanions { get; set; }
        public int ItemsCount { get; set; }
    }
}
