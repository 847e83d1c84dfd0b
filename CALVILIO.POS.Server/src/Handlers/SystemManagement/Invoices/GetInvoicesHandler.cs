/*
 * Returns the invoices between two business days for the requested POS groups, straight from the
 * invoice DAO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Invoices
{
    public class GetInvoicesHandler : AutoCommitMessageHandler<GetInvoicesRequest>
    {
        private readonly IInvoiceDAO invoiceDao;

        public GetInvoicesHandler(IInvoiceDAO invoiceDao)
        {
            this.invoiceDao = invoiceDao;
        }

        protected override AbstractMessage Process(GetInvoicesRequest request)
        {
            // The final argument is fixed at false here, unlike the business-day handler, which
            // passes the user's IsTrainee flag to its own query.
            var invoices = invoiceDao.FindByDateRange(request.FromBusinessDay, request.ToBusinessDay, request.PosGroupIds, false);

            return new GetInvoicesResponse
            {
                Invoices = invoices.ToArray()
            };
        }
    }
}
