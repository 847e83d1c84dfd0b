/*
 * Reply to a card-number customer lookup: whether a customer was found, the customer itself, and
 * observations text with a flag saying whether to show it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [ProtoContract]
    public class GetBuyerCustomerByCardNumberResponse : AbstractMessage
    {
        public GetBuyerCustomerByCardNumberResponse()
        {
            CustomerFound = false;
            // Customer starts as an empty DTO rather than null, so CustomerFound, not a null
            // check, tells a hit from a miss.
            Customer = new BuyerCustomerDTO();
            ShowObservations = false;
            Observations = "";
        }

        [ProtoMember(1)]
        public bool CustomerFound { get; set; }

        [ProtoMember(2)]
        public BuyerCustomerDTO Customer { get; set; }

        [ProtoMember(3)]
        public bool ShowObservations { get; set; }

        [ProtoMember(4)]
        public string Observations { get; set; }
    }
};
