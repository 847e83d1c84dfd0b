/*
 * Lists the payment methods that may be offered for a phone order. A method must be flagged as
 * valid for phone orders and for sale. When the request names a point of sale, it must also be
 * valid for that point of sale's group. Each method that passes is mapped to a DTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Cashdrawer.DTOs;
using CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

using System.Linq;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Handlers.Sales.Cashdrawer
{
    public class GetPaymentMethodsForPhoneOrderHandler : AutoCommitMessageHandler<GetPaymentMethodsForPhoneOrderRequest>
    {
        private readonly IPaymentMethodRepository paymentRepository;
        private readonly IPosRepository posRepository;
        private readonly IMapper<Domain.Restaurant.PaymentMethod, PaymentMethodDTO> mapper;

        public GetPaymentMethodsForPhoneOrderHandler(
            IPaymentMethodRepository paymentRepository,
            IMapper<Domain.Restaurant.PaymentMethod, PaymentMethodDTO> mapper,
            IPosRepository posRepository)
        {
            this.paymentRepository = paymentRepository;
            this.mapper = mapper;
            this.posRepository = posRepository;
        }

        protected override AbstractMessage Process(GetPaymentMethodsForPhoneOrderRequest request)
        {
            // Without a sender point-of-sale id, pos stays null and the group filter lets every
            // method through.
            var pos = request.Sender.PosId.HasValue
                ? this.posRepository.FindById(request.Sender.PosId.Value)
                : null!;

            var paymentMethods = paymentRepository.FindAll()
                .Where(x => x.IsValidForPhoneOrder)
                .Where(x => x.IsValidForSale)
                .Where(x => pos is null || x.IsValidForPosGroup(pos.Group.Id))
                .Select(x => mapper.Map(x))
                .ToArray();

            return new GetPaymentMethodsForPhoneOrderResponse { Methods = paymentMethods };
        }
    }
}
