/*
 * Reply to a default product group request for a point of sale.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [ProtoContract]
    public class GetPosDefaultProductGroupResponse : AbstractMessage
    {
        public GetPosDefaultProductGroupResponse()
        {
            HasDefaultProductGroup = false;
            // DefaultProductGroup starts as an empty DTO, so HasDefaultProductGroup, not a null
            // check, says whether a real group was returned.
            DefaultProductGroup = new ProductGroupForSaleDTO();
        }

        [ProtoMember(1)]
        public bool HasDefaultProductGroup { get; set; }

        [ProtoMember(2)]
        public ProductGroupForSaleDTO DefaultProductGroup { get; set; }
    }
};
