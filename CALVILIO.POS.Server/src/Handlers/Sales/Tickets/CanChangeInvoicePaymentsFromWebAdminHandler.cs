/*
 * Answers whether the payments of one invoice may be changed from the web admin, and by how much,
 * without modifying anything. The handler loads the sending user, the invoice, the workplace of
 * the invoice's point of sale and that workplace's current close-out. It then runs six independent
 * checks in sequence against the shared can and reason locals. Every check runs even after an
 * earlier one has failed, so a blocked request reports only the reason of the last failing check.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class CanChangeInvoicePaymentsFromWebAdminHandler
        : AutoCommitMessageHandler<CanChangeInvoicePaymentsFromWebAdminRequest>
    {
        private readonly IInvoiceRepository invoiceRepository;
        private readonly ISystemCloseOutRepository closeOutRepository;
        private readonly IUserRepository userRepository;

        public CanChangeInvoicePaymentsFromWebAdminHandler(
            IInvoiceRepository invoiceRepository,
            ISystemCloseOutRepository closeOutRepository,
            IUserRepository userRepository)
        {
            this.invoiceRepository = invoiceRepository;
            this.closeOutRepository = closeOutRepository;
            this.userRepository = userRepository;
        }

        protected override AbstractMessage Process(CanChangeInvoicePaymentsFromWebAdminRequest request)
        {
            var can = true;
            var reason = string.Empty;

            if (this.userRepository.FindById(request.Sender.UserId.Value).IsTrainee)
            {
                can = false;
                reason = Localize.Text(Res.Msg.MSG_WEBADMIN_CANNOT_CREATE_TRAINING_DOCUMENTS);
            }

            var invoice = this.invoiceRepository.FindById(request.InvoiceId);
            var workplace = invoice.Pos.Workplace;

            if (!workplace.CanCreateDocumentsInWebAdmin)
            {
                can = false;
                reason = Localize.Text(Res.Msg.MSG_WORKPLACE_CANNOT_EDIT_DOCUMENT_FROM_WEB_ADMIN, workplace.Name);
            }

            var currentCloseOut = this.closeOutRepository.GetCurrentBy(invoice.Pos.Workplace);

            if (invoice.Type.IsRefund())
            {
                can = false;
                reason = Localize.Text(Res.Msg.MSG_INVALID_OPERATION_FOR_REFUND);
            }

            // With no current close-out this check is skipped. Otherwise an invoice created at or
            // after the close-out's open date is refused: with an open date of 08:00 and an
            // invoice created at 10:00, 10:00 >= 08:00, so the change is blocked.
            if (currentCloseOut != null && invoice.CreationDate >= currentCloseOut.OpenDate)
            {
                can = false;
                reason = Localize.Text(Res.Msg.MSG_CANNOT_CHANGE_PAYMENTS_FROM_ADMIN_OF_INVOICES_OF_OPEN_DAY);
            }

            // Only an exact zero blocks here, so a negative closing amount passes this check.
            if (invoice.ClosingAmountToPay == decimal.Zero)
            {
                can = false;
                reason = Localize.Text(Res.Msg.MSG_CANNOT_CHANGE_PAYMENT_OF_INVOICE_WITHOUT_CLOSING_PAYMENTS);
            }

            if (invoice.GetClosingCardTransactions().Any())
            {
                can = false;
                reason = Localize.Text(Res.Msg.MSG_CANNOT_CHANGE_PAYMENTS_FROM_ADMIN_OF_INVOICES_WITH_CARD_TRANSACTIONS);
            }

            // AmountToChange is filled with ClosingAmountToPay whether or not the change is
            // allowed, and Reason stays empty when every check passes.
            return new CanChangeInvoicePaymentsFromWebAdminResponse
            {
                CanBeChanged = can,
                Reason = reason,
                AmountToChange = invoice.ClosingAmountToPay
            };
        }
    }
}
