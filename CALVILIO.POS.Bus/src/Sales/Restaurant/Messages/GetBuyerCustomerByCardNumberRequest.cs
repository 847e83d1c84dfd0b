/*
 * Request that looks up a buyer customer by the number on their card. The number starts empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [ProtoContract]
    public class GetBuyerCustomerByCardNumberRequest : AbstractMessage
    {
        public GetBuyerCustomerByCardNumberRequest()
        {
            CardNumber = string.Empty;
        }

        [ProtoMember(1)]
        public string CardNumber { get; set; }
    }
};
