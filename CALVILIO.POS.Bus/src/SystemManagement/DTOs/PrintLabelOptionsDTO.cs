/*
 * Choices offered for label printing: the installed printer names and the EPL labels that already
 * exist. Both start as empty arrays rather than null.
 */
using ProtoBuf;

using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [ProtoContract]
    public class PrintLabelOptionsDTO
    {
        public PrintLabelOptionsDTO()
        {
            InstalledPrinters = new string[0];
            ExistingEplLabels = new EplLabelInListDTO[0];
        }

        [ProtoMember(1)]
        public string[] InstalledPrinters { get; set; }

        [ProtoMember(2)]
        public EplLabelInListDTO[] ExistingEplLabels { get; set; }

    }
};
