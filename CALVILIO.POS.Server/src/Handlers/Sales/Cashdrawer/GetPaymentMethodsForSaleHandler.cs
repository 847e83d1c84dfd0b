/*
 * Lists the payment methods a client may offer during a sale. Every stored method is kept only if
 * it is valid for sale and, when a point of sale is known, valid for that POS's group. Each method
 * that passes is mapped to a PaymentMethodDTO, and the array is returned from the base handler's
 * Process hook.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Cashdrawer
{
    using System.Linq;
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Cashdrawer.DTOs;
    using CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;
    using CALVILIO.POS.Domain.Catalogue;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Mappers;

    public class GetPaymentMethodsForSaleHandler :
        AutoCommitMessageHandler<GetPaymentMethodsForSaleRequest>
    {
        private readonly IPaymentMethodRepository paymentRepository;
        private readonly IPosRepository posRepository;
        private readonly IMapper<CALVILIO.POS.Domain.Restaurant.PaymentMethod, PaymentMethodDTO> mapper;

        public GetPaymentMethodsForSaleHandler(IPaymentMethodRepository paymentRepository, IMapper<CALVILIO.POS.Domain.Restaurant.PaymentMethod, PaymentMethodDTO> mapper,
            IPosRepository posRepository)
        {
            this.paymentRepository = paymentRepository;
            this.mapper = mapper;
            this.posRepository = posRepository;
        }

        protected override AbstractMessage Process(GetPaymentMethodsForSaleRequest request)
        {
            // A sender without a PosId yields a null pos, and so does a lookup that returns null;
            // either way the group filter below is skipped and methods of every group that are
            // valid for sale are returned.
            var pos = request.Sender.PosId.HasValue
                        ? posRepository.FindById(request.Sender.PosId.Value)
                        : null;
            var actives = paymentRepository.FindAll()
                                            .Where(x => x.IsValidForSale)
                                            .Where(x => pos == null || x.IsValidForPosGroup(pos.Group.Id))
                                            .Select(x => mapper.Map(x)).ToArray();

            return new GetPaymentMethodsForSaleResponse() {Methods = actives};
        }
    }
}
