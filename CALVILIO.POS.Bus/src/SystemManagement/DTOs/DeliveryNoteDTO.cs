/*
 * Carries one delivery note as a whole: series and number, buyer, amounts, ticket type,
 * point-of-sale origin and service charge figures. Its constructor sets every field to a neutral
 * value, with texts empty, amounts zero and TicketType at VatIncluded.
 */
using System;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [Serializable]
    public class DeliveryNoteDTO
    {
        public DeliveryNoteDTO()
        {
            Id = 0;
            Serie = string.Empty;
            Number = 0;
            Customer = new BuyerCustomerDTO();
            CustomerPhone = string.Empty;
            // CreationDate is a non-nullable DateTime, so a fresh instance holds DateTime.MinValue
            // rather than null.
            CreationDate = DateTime.MinValue;
            NetAmount = 0;
            PrepaidAmount = 0;
            PendingAmount = 0;
            Notes = string.Empty;
            CustomerDocumentNumber = string.Empty;
            User = string.Empty;
            TicketType = TicketType.VatIncluded;
            Location = string.Empty;
            TicketId = 0;
            PosId = 0;
            PosName = string.Empty;
            AppliedServiceChargeVatRate = 0;
            AppliedServiceChargeSurchargeRate = 0;
            ServiceChargeGross = 0;
            // TicketGlobalId is nullable but starts at Guid.Empty, not null, so a HasValue test
            // alone reports true on a fresh instance.
            TicketGlobalId = Guid.Empty;
            // TableCompanions starts null, which keeps an unset count apart from a count of zero.
            TableCompanions = null;
        }

        public int Id { get; set; }
        public string Serie { get; set; }
        public int Number { get; set; }
        public BuyerCustomerDTO Customer { get; set; }
        public string CustomerPhone { get; set; }
        public DateTime CreationDate { get; set; }
        public decimal NetAmount { get; set; }
        public string Notes { get; set; }
        public string User { get; set; }
        public TicketType TicketType { get; set; }
        public decimal PrepaidAmount { get; set; }
        public decimal PendingAmount { get; set; }
        public int TicketId { get; set; }
        public string Location { get; set; }
        public int PosId { get; set; }
        public string PosName { get; set; }
        public decimal AppliedServiceChargeVatRate { get; set; } 
        public decimal AppliedServiceChargeSurchargeRate { get; set; }
        public decimal ServiceChargeGross { get; set; }
        public Guid? TicketGlobalId { get; set; }
        public int? TableCompanions { get;  set; }
        public string CustomerDocumentNumber { get; set; }
    }
}
