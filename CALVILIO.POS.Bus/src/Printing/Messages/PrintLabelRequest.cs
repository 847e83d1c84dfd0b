/*
 * Protobuf-net bus message that asks for product labels to be printed. It carries the target
 * printer name, the labels to print and a label id, each under a fixed wire tag.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;
using CALVILIO.POS.Bus.Printing.DTOs;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [ProtoContract]
    public class PrintLabelRequest : AbstractMessage
    {
        public PrintLabelRequest()
        {
            Printer = "";
            // Starts as an empty array rather than null, so readers get an array to loop over even
            // when no labels are set.
            Labels = new ProductLabelDTO[0];
            LabelId = 0;
        }

        [ProtoMember(1)]
        public string Printer { get; set; }

        [ProtoMember(2)]
        public ProductLabelDTO[] Labels { get; set; }

        [ProtoMember(3)]
        public int LabelId { get; set; }
    }
};
