/*
 * Request targets a ticket line by ticket and line ids with a decimal Percentage, each defaulting
 * to 0. The response adds no properties.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class SetTicketLineDiscountPercentageRequest : AbstractMessage
    {
        public SetTicketLineDiscountPercentageRequest()
        {
            TicketId = 0;
            TicketLineId = 0;
            Percentage = 0;
        }

        public int TicketId { get; set; }
        public int TicketLineId { get; set; }
        /// <summary>
        /// Being decimal, fractional values such as 12.5 pass without rounding.
        /// </summary>
        public decimal Percentage { get; set; }
    }

    [TypeScriptMessage]
    public class SetTicketLineDiscountPercentageResponse : AbstractMessage
    {
        public SetTicketLineDiscountPercentageResponse()
        {
        }
    }
}
