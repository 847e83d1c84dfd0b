/*
 * Pairs a chosen printer name and print template with arrays of installed printer names and
 * existing templates; all start empty, and the template is a new row with Id 0.
 */
using CALVILIO.POS.Bus.Printing.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class PrintDocumentOptionsDTO
{
    public PrintDocumentOptionsDTO()
    {
        InstalledPrinters = new string[] { };
        ExistingTemplates = new PrintTemplateInListDTO[] { };
        Printer = "";
        Template = new PrintTemplateInListDTO();
    }

    public string[] InstalledPrinters { get; set; }
    public PrintTemplateInListDTO[] ExistingTemplates { get; set; }

    public string Printer { get; set; }

    public PrintTemplateInListDTO Template { get; set; }
}
