/*
 * Reports whether an invoice's payments may still be changed, judged against the current close-out
 * business day of the requesting POS's workplace. The invoice makes the decision itself and gives
 * back a flag and a reason, which are both returned unchanged in the result DTO.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using System;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class CanChangeInvoicePaymentHandler : AutoCommitMessageHandler<CanChangeInvoicePaymentRequest>
{
    private readonly IInvoiceRepository invoiceRepository;
    private readonly ISystemCloseOutRepository systemCloseOutRepository;
    private readonly IPosRepository posRepository;

    public CanChangeInvoicePaymentHandler(
        IInvoiceRepository invoiceRepository,
        ISystemCloseOutRepository systemCloseOutRepository,
        IPosRepository posRepository)
    {
        this.systemCloseOutRepository = systemCloseOutRepository;
        this.posRepository = posRepository;
        this.invoiceRepository = invoiceRepository;
    }

    protected override Bus.Common.Messages.AbstractMessage Process(CanChangeInvoicePaymentRequest request)
    {
        var pos = this.posRepository.FindById(request.Sender.PosId!.Value);

        // The cast to DateTime? lets null serve as the fallback. When no current close-out is
        // found, the invoice check receives null instead of a business day.
        DateTime? currentCloseOutBusinessDay = this.systemCloseOutRepository.GetCurrentBy(pos.Workplace)
            .ToMaybe()
            .Convert(x => (DateTime?) x.BusinessDay)
            .GetValueOr(null);

        var invoice = this.invoiceRepository.FindById(request.InvoiceId);
        // The reason comes back through the out parameter and is passed on as is, alongside the
        // flag.
        var canChange = invoice.CanChangePaymentsOn(currentCloseOutBusinessDay, out var reason);

        return new CanChangeInvoicePaymentResponse
        {
            Result = new CanChangeInvoicePaymentResultDTO
            {
                CanChange = canChange,
                Reason = reason,
            }
        };
    }
}
