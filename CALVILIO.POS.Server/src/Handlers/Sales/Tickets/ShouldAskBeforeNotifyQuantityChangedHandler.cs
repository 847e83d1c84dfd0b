/*
 * Answers whether the client should ask before notifying kitchen printers about a quantity change
 * on a ticket line. The ticket is loaded read-only, so nothing is modified. The answer is true
 * when the line's main product or any of its add-ins is configured to ask first.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    using System.Linq;

    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Common.Restaurant;
    using CALVILIO.POS.Domain.Catalogue;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;

    public class ShouldAskBeforeNotifyQuantityChangedHandler : AutoCommitMessageHandler<ShouldAskBeforeNotifyQuantityChangedRequest>
    {
        private readonly ITicketRepository ticketRepository;

        private readonly ISaleFormatRepository saleFormatRepository;

        public ShouldAskBeforeNotifyQuantityChangedHandler(ITicketRepository ticketRepository, ISaleFormatRepository saleFormatRepository)
        {
            this.ticketRepository = ticketRepository;
            this.saleFormatRepository = saleFormatRepository;
        }

        protected override AbstractMessage Process(ShouldAskBeforeNotifyQuantityChangedRequest request)
        {
            // Read-only access suits a query that changes nothing and needs no POS ownership
            // check.
            var ticket = this.ticketRepository.GetForReadOnly(request.TicketId);
            var line = ticket.GetLineById(request.TicketLineId);

            return new ShouldAskBeforeNotifyQuantityChangedResponse
                {
                    ShouldAsk =
                        this.saleFormatRepository.FindByIds(line.Product.AsArray().Concat(line.Addins).Select(x => x.SaleFormatId))
                            .Select(x => x.Product)
                            .Any(x => x.As<ProductBase>().OnQuantityChanged == OnProductQuantityChanged.AskBeforeNotifyKitchenPrinters)
                };
        }
    }
}
