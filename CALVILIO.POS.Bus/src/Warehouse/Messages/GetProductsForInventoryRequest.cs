/*
 * A protobuf message with no fields, sent to ask for the products used in inventory work.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [ProtoContract]
    public class GetProductsForInventoryRequest : AbstractMessage
    {
    }
}
