/*
 * Request for the default product group configured for the point of sale with the given PosId.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [ProtoContract]
    public class GetPosDefaultProductGroupRequest : AbstractMessage
    {
        public GetPosDefaultProductGroupRequest()
        {
            PosId = 0;
        }

        [ProtoMember(1)]
        public int PosId { get; set; }
    }
};
