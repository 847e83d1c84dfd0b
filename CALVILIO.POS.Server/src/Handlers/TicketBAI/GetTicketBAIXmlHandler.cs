/*
 * Returns the stored TicketBAI XML of one invoice, loaded by id through the invoice repository;
 * the response carries only that text.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.TicketBAI.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.TicketBAI
{
    public class GetTicketBAIXmlHandler : AutoCommitMessageHandler<GetTicketBAIXmlRequest>
    {
        readonly IInvoiceRepository repository;

        public GetTicketBAIXmlHandler(IInvoiceRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(GetTicketBAIXmlRequest request)
        {
            var invoice = repository.FindById(request.InvoiceId);
            // The XML is read as kept on the invoice's TicketBAI data; nothing is built or signed
            // here.
            return new GetTicketBAIXmlResponse { Xml = invoice.TicketBAIData.XmlDetails };
        }
    }
}
