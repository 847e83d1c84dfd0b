/*
 * Options for emailing a document, carried by the delivery note, invoice and sales order email
 * requests. Besides DocumentId, address, subject and body, it holds the chosen Template and the
 * ExistingTemplates; the constructor leaves no reference null.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Printing.DTOs;

public class DocumentEmailOptionsDTO
{
    public DocumentEmailOptionsDTO()
    {
        DocumentId = 0;
        Email = "";
        Subject = "";
        Body = "";
        Template = new PrintTemplateInListDTO();
        ExistingTemplates = new PrintTemplateInListDTO[0];
        HasEmailAccount = false;
    }

    public int DocumentId { get; set; }
    public string Email { get; set; }
    public string Subject { get; set; }
    public string Body { get; set; }
    public PrintTemplateInListDTO Template { get; set; }
    public PrintTemplateInListDTO[] ExistingTemplates { get; set; }
    public bool HasEmailAccount { get; set; }
}
