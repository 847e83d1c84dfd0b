/*
 * Describes one payment recorded on a document: its id, date, method name, the paid, change and
 * tip amounts, free-text extra information, and whether it was cash or carried a card transaction.
 * All values start at zero, DateTime.MinValue, empty strings or false.
 */
using System;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{

    public class DocumentPaymentDTO
    {
        public DocumentPaymentDTO()
        {
            Id = 0;
            Date = DateTime.MinValue;
            Method = "";
            Amount = 0;
            ExtraInformation = "";
            ChangeAmount = 0;
            IsCash = false;
            HasCardTransaction = false;
            TipAmount = 0;
        }
        public int Id { get; set; }
        public DateTime Date { get; set; }
        public string Method { get; set; }
        public decimal Amount { get; set; }
        public decimal ChangeAmount { get; set; }
        public decimal TipAmount { get; set; }
        public string ExtraInformation { get; set; }
        public bool IsCash { get; set; }
        public bool HasCardTransaction { get; set; }
    }
}
