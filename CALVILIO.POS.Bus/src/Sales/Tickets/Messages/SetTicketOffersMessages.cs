/*
 * Request gives a ticket a list of OfferInListDTO offers. Offers starts as an empty array, and
 * TicketId, not set in the constructor, defaults to 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class SetTicketOffersRequest : AbstractMessage
    {
        public SetTicketOffersRequest()
        {
            Offers = new OfferInListDTO[0];
        }

        public OfferInListDTO[] Offers { get; set; }
        public int TicketId { get; set; }
    }

    [TypeScriptMessage]
    public class SetTicketOffersResponse : AbstractMessage
    {
        public SetTicketOffersResponse()
        {
        }
    }
}
