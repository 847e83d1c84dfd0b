/*
 * Returns line details for the requested invoice IDs, read through the invoice DAO and
 * materialised into an array.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Invoices
{
    public class GetInvoicesLineDetailsHandler : AutoCommitMessageHandler<GetInvoicesLineDetailsRequest>
    {
        private readonly IInvoiceDAO invoiceDao;

        public GetInvoicesLineDetailsHandler(IInvoiceDAO invoiceDao)
        {
            this.invoiceDao = invoiceDao;
        }

        protected override AbstractMessage Process(GetInvoicesLineDetailsRequest request)
        {
            // No filtering, ordering or check of the IDs happens here; the array holds whatever
            // the DAO returns for them.
            return new GetInvoicesLineDetailsResponse
            {
                LineDetails = invoiceDao.FindLineDetailsByIds(request.InvoiceIds).ToArray()
            };
        }
    }
}
