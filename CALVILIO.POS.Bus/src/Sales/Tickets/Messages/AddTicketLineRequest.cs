/*
 * Describes one line to add to a ticket: the sold product, its add-ins, the quantity, notes,
 * removed ingredients and an optional coupon code, owner and seat. Arrays start empty and strings
 * start empty, so a sender only fills what it uses.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using Common.Messages;
    using POS.Common;
    using Sales.Catalogue.DTOs;
    using Warehouse.DTOs;
    using DTOs;

    [TypeScriptMessage]
    public class AddTicketLineRequest : AbstractMessage
    {
        public AddTicketLineRequest()
        {
            TicketId = 0;
            Product = new SoldProductDTO();
            Addins = new SoldProductDTO[] { };
            Quantity = 0;
            PreparationNotes = string.Empty;
            // OwnerId and SeatNumber are nullable, so null (not set) stays distinct from an
            // explicit 0.
            OwnerId = null;
            CouponCode = string.Empty;
            RemovedIngredients = new RemovedIngredientDTO[] { };
            SeatNumber = null;
        }

        public int TicketId { get; set; }

        public SoldProductDTO Product { get; set; }

        public SoldProductDTO[] Addins { get; set; }

        /// <summary>
        /// Decimal, so fractional quantities fit; it starts at 0.
        /// </summary>
        public decimal Quantity { get; set; }

        public string PreparationNotes { get; set; }

        public int? OwnerId { get; set; }

        public string CouponCode { get; set; }

        public RemovedIngredientDTO[] RemovedIngredients { get; set; }
        public int? SeatNumber { get; set; }
    }
}
