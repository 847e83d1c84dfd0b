/*
 * Options for emailing an invoice automatically: the InvoiceId, address, subject and body, plus
 * the HasEmailAccount and HasAutoInvoice flags. Strings start empty, the id at zero and both flags
 * false.
 */
namespace CALVILIO.POS.Bus.Printing.DTOs
{
    public class AutoInvoiceEmailOptionsDTO
    {
        public AutoInvoiceEmailOptionsDTO()
        {
            InvoiceId = 0;
            Email = "";
            Subject = "";
            Body = "";
            HasEmailAccount = false;
            HasAutoInvoice = false;
        }
        
        public int InvoiceId { get; set; }
        public string Email { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public bool HasEmailAccount { get; set; }
        public bool HasAutoInvoice { get; set; }
    }
}
