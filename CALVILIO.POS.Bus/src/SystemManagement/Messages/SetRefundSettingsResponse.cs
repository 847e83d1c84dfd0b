/*
 * Bus reply to setting refund settings; it carries no data beyond the base message.
 */
using CALVILIO.POS.Bus.Common.Messages;

using ProtoBuf;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class SetRefundSettingsResponse : AbstractMessage
    {
    }
}
