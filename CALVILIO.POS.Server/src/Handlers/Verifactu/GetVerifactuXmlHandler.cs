/*
 * Returns the Verifactu XML of several invoices at once, loaded through the invoice repository by
 * the ids in the request.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Verifactu.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Verifactu
{
    public class GetVerifactuXmlHandler : AutoCommitMessageHandler<GetVerifactuXmlRequest>
    {
        readonly IInvoiceRepository repository;

        public GetVerifactuXmlHandler(IInvoiceRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(GetVerifactuXmlRequest request)
        {
            var invoices = repository.FindByIds(request.InvoiceIds);

            // Each XML is taken from an invoice's Verifactu data in the order the repository
            // returns the invoices; no id travels with it, so the caller depends on that order.
            return new GetVerifactuXmlResponse
                       {
                           Xmls = invoices.Select(i => i.VerifactuData.XmlDetails).ToArray()
                       };
        }
    }
}
