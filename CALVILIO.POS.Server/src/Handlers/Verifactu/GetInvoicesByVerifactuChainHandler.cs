/*
 * Fetches the Verifactu invoices of one chain, filtered by business-day range, SIF settings id and
 * workplace id, then asks the chain checker for each invoice's status and writes it onto that
 * invoice's DTO before returning the array.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Verifactu.DTOs;
using CALVILIO.POS.Bus.Verifactu.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Verifactu;

namespace CALVILIO.POS.Server.Handlers.Verifactu
{
    public class GetInvoicesByVerifactuChainHandler : AutoCommitMessageHandler<GetInvoicesByVerifactuChainRequest>
    {
        private readonly IVerifactuDAO verifactuDAO;
        private readonly IVerifactuChainChecker chainChecker;

        public GetInvoicesByVerifactuChainHandler(IVerifactuDAO verifactuDAO, IVerifactuChainChecker chainChecker)
        {
            this.verifactuDAO = verifactuDAO;
            this.chainChecker = chainChecker;
        }

        protected override AbstractMessage Process(GetInvoicesByVerifactuChainRequest request)
        {
            // ToArray materializes the query once, so the DTOs that CheckChain marks are the same
            // objects placed in the response.
            var verifactuInvoices = verifactuDAO.FindByVerifactuChain(request.FromBusinessDay, request.ToBusinessDay, request.SifSettingsId, request.WorkplaceId).ToArray();

            CheckChain(verifactuInvoices);

            return new GetInvoicesByVerifactuChainResponse
                       {
                           VerifactuInvoices = verifactuInvoices
                       };
        }

        /// <summary>
        /// Stores each checker result in the invoice's ChainError field in place; an empty array
        /// leaves nothing to mark.
        /// </summary>
        void CheckChain(VerifactuInvoiceInListDTO[] invoices)
        {
            foreach (VerifactuInvoiceInListDTO invoice in invoices)
            {
                invoice.ChainError = chainChecker.GetChainStatus(invoice);
            }
        }
    }
}
