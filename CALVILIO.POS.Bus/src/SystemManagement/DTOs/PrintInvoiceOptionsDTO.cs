/*
 * Print setup for invoices: the installed printer names, the available templates, and the chosen
 * printer and template. Every member starts empty rather than null.
 */
using ProtoBuf;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [ProtoContract]
    public class PrintInvoiceOptionsDTO
    {
        public PrintInvoiceOptionsDTO()
        {
            InstalledPrinters = new string[0];
            ExistingTemplates = new PrintTemplateInListDTO[0];
            Printer = "";
            Template = new PrintTemplateInListDTO();
        }

        [ProtoMember(1)]
        public string[] InstalledPrinters { get; set; }

        [ProtoMember(2)]
        public PrintTemplateInListDTO[] ExistingTemplates { get; set; }

        [ProtoMember(3)]
        public string Printer { get; set; }

        [ProtoMember(4)]
        public PrintTemplateInListDTO Template { get; set; }
    }
}
