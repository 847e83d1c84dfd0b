/*
 * An order: price list id, lines, a type string, optional delivery address, delivery date,
 * customer and table companion count, plus free-text notes.
 */
using System;
using System.Text.Json.Serialization;

namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
    public class OrderSMDTO
    {
        /// <summary>
        /// Lines starts as an empty array and Type and Notes as empty strings, so readers can use
        /// them without null checks. DeliveryAddress, DeliveryDate and Customer start as null and
        /// stay null unless set.
        /// </summary>
        public OrderSMDTO()
        {
            PriceListId = 0;
            Lines = new OrderLineSMDTO[0];
            Type = string.Empty;
            DeliveryDate = null;
            Customer = null;
            Notes = "";
            DeliveryAddress = null;
        }

        public int PriceListId { get; set; }

        public OrderLineSMDTO[] Lines { get; set; }

        public string Type { get; set; }

        public DeliveryAddressSMDTO DeliveryAddress { get; set; }

        public DateTime? DeliveryDate { get; set; }

        public string Notes { get; set; }

        public CustomerSMDTO Customer { get; set; }

        public int? TableCompanions { get; set; }
    }
}
