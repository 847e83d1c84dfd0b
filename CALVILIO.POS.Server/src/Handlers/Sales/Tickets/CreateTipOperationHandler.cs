/*
 * Prepares a tip operation for an invoice. It gathers the payment methods that can register tips
 * and are valid for the sender's POS group, together with the tips already recorded on the
 * invoice, and maps both to DTOs. The code only reads data: nothing is modified or saved. The
 * response gives the client the methods to choose from and the existing tips.
 */
using CALVILIO.POS.Domain.Catalogue;
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets {

    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Cashdrawer.DTOs;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Domain.Documents;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Domain.Restaurant;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Mappers;
    using System.Linq;


    public class CreateTipOperationHandler : AutoCommitMessageHandler<CreateTipOperationRequest> {

        private readonly IPaymentMethodRepository methodRepository;

        private readonly IInvoiceRepository invoiceRepository;

        private readonly IMapper<PaymentMethod, PaymentMethodDTO> methodMapper;

        private readonly IMapper<TipPayment, TipPaymentDTO> tipPaymentMapper;

        private readonly IPosRepository posRepository;

        public CreateTipOperationHandler(IPaymentMethodRepository methodRepository, IInvoiceRepository invoiceRepository, IMapper<PaymentMethod, PaymentMethodDTO> methodMapper, IMapper<TipPayment, TipPaymentDTO> tipPaymentMapper, IPosRepository posRepository) {
            this.methodRepository = methodRepository;
            this.invoiceRepository = invoiceRepository;
            this.methodMapper = methodMapper;
            this.tipPaymentMapper = tipPaymentMapper;
            this.posRepository = posRepository;
        }

        protected override AbstractMessage Process(CreateTipOperationRequest request) {
            var pos = this.posRepository.FindById(request.Sender.PosId.Value);
            // A method is kept only if RegisterTip is set and it is valid for the POS's group.
            // Methods are ordered by Priority, with Id breaking ties, so equal priorities come out
            // in a stable order. Example: ids 7, 9 and 4 with priorities 2, 1 and 1 are returned
            // as 4, 9, 7.
            var paymentMethods = this.methodRepository.FindAll()
                .Where(x => x.RegisterTip)
                .Where(x => x.IsValidForPosGroup(pos.Group.Id))
                .OrderBy(x => x.Priority).ThenBy(x => x.Id)
                .Select(this.methodMapper.Map)
                .ToArray();

            // If the invoice has no tips, Tips is an empty array.
            var tips = this.invoiceRepository.FindById(request.InvoiceId)
                .Tips.Select(this.tipPaymentMapper.Map)
                .ToArray();

            return new CreateTipOperationResponse() {
                Operation = new TipOperationDTO() {
                    AvailableMethods = paymentMethods,
                    Tips = tips
                }
            };
        }
    }
}
