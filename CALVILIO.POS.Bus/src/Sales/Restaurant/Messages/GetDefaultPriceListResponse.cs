/*
 * Reply carrying the default price list for a point of sale. PriceList starts as an empty DTO
 * rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [ProtoContract]
    public class GetDefaultPriceListResponse : AbstractMessage
    {
        public GetDefaultPriceListResponse()
        {
            PriceList = new PriceListDTO();
        }

        [ProtoMember(1)]
        public PriceListDTO PriceList { get; set; }
    }
};
