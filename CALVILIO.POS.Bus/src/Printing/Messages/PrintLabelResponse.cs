/*
 * Reply to a label print request that adds no fields to the base message.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [ProtoContract]
    public class PrintLabelResponse : AbstractMessage
    {
        public PrintLabelResponse()
        {
        }
    }
};
