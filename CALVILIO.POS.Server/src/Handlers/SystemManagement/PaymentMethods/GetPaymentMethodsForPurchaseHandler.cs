/*
 * Lists the payment methods flagged IsValidForPurchase, each mapped to a list DTO, inside an
 * explicit transaction on the current unit of work. The result is returned in a
 * GetAllPaymentMethodsResponse, the same response type used for an unfiltered list.
 */
using System.Collections.Generic;
using System.Linq;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PaymentMethods
{
    public class GetPaymentMethodsForPurchaseHandler : AbstractMessageHandler<GetPaymentMethodsForPurchaseRequest>
    {
        private readonly IPaymentMethodRepository repository;
        private readonly IMapper<PaymentMethod, PaymentMethodInListDTO> mapper;

        public GetPaymentMethodsForPurchaseHandler(IPaymentMethodRepository repository,
                IMapper<PaymentMethod, PaymentMethodInListDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(GetPaymentMethodsForPurchaseRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                // Both this filter and the Select below are lazy. Nothing is queried or mapped
                // until ToArray runs in the response initializer.
                IEnumerable<PaymentMethod> dataToMap = repository.FindAll().Where(x => x.IsValidForPurchase);
                IEnumerable<PaymentMethodInListDTO> allMethods = dataToMap.Select(method => mapper.Map(method));

                GetAllPaymentMethodsResponse response = new GetAllPaymentMethodsResponse
                {
                    All = allMethods.ToArray()
                };

                // Commit comes after ToArray, so all loading and mapping has finished while the
                // transaction is still open.
                transaction.Commit();
                return response;
            }
        }
    }
}
