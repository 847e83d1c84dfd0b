/*
 * Computes the shopping-cart view for a SmartMenu order without keeping any changes. Inside a
 * transaction, the incoming order is turned into a ticket, and a print preview and the pending
 * amount are taken from it. The transaction is then rolled back before the response is returned.
 * The handler also requires SmartMenu payments to be configured for the order type, and uses the
 * configured payment method to decide whether tips may be registered.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Sales.SmartMenu.Messages;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Sales.SmartMenu
{
    public class GetShoppingCartDataHandler : AbstractMessageHandler<GetShoppingCartDataRequest>
    {
        private readonly IPrintJobBatchFactory batchFactory;
        private readonly IMapper<PrintPreview, PrintPreviewDTO> printPreviewMapper;
        private readonly ISmartMenuOrderTicketService service;
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly IPaymentMethodRepository paymentMethodRepository;

        public GetShoppingCartDataHandler(IPrintJobBatchFactory batchFactory, IMapper<PrintPreview, PrintPreviewDTO> printPreviewMapper, ISmartMenuOrderTicketService service, IWorkplaceRepository workplaceRepository, IPaymentMethodRepository paymentMethodRepository)
        {
            this.batchFactory = batchFactory;
            this.printPreviewMapper = printPreviewMapper;
            this.service = service;
            this.workplaceRepository = workplaceRepository;
            this.paymentMethodRepository = paymentMethodRepository;
        }

        /// <summary>
        /// The other handlers derive from AutoCommitMessageHandler and override Process. This one
        /// overrides Handle instead and controls its own transaction.
        /// </summary>
        public override AbstractMessage Handle(GetShoppingCartDataRequest message)
        {
            using (var tx = UnitOfWork.Current.BeginTransaction()) // Cancelamos la transacción para evitar tener manage el update de el número de ticket
            {
                // Settings are looked up per order type. An absent value means payments are not
                // configured for that type, and the Ensure below then fails.
                var paymentSettings = this.workplaceRepository.Get().GetSmartMenuOrderSettings(message.Order.Type);
                Check.Ensure(paymentSettings.HasValue, "Los pagos en SmartMenu deben estar habilitados");
                
                var ticket = this.service.MapToTicket(message.Order);
                // First() keeps only the first preview of the batch and throws if the batch yields
                // none.
                var preview = this.batchFactory.Create(ticket.OpenerPos, ticket, true, false).GetPrintPreview().First();

                // AmountToPay is read from the mapped ticket before the rollback, so it reflects a
                // ticket that is never saved.
                var response = new GetShoppingCartDataResponse
                {
                    Preview = this.printPreviewMapper.Map(preview),
                    AmountToPay = ticket.PendingAmount,                
                };

                // The -1 fallback of GetValueOr applies only to a missing value, which the earlier
                // Ensure already rejects.
                response.CanRegisterTip = this.paymentMethodRepository.FindById(paymentSettings.Convert<int>(x => x.PaymentMethodId).GetValueOr(-1)).RegisterTip;
                // Split payments are never offered for a shopping cart, whatever the settings say.
                response.CanSplitPayments = false;
                tx.Rollback();

                return response;
            }
        }

        
    }
}
