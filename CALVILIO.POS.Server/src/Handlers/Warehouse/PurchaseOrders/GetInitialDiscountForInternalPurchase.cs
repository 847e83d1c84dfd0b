/*
 * Returns the discount rate of the internal customer linked to a warehouse, for use as the
 * starting discount on an internal purchase. The rate is zero when no value is supplied.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
    public class GetInitialDiscountForInternalPurchase : AutoCommitMessageHandler<GetInternalDiscountForInternalPurchaseRequest>
    {
        private readonly IInternalCustomerRepository internalCustomerRepository;

        public GetInitialDiscountForInternalPurchase(IInternalCustomerRepository internalCustomerRepository)
        {
            this.internalCustomerRepository = internalCustomerRepository;
        }
        
        protected override AbstractMessage Process(GetInternalDiscountForInternalPurchaseRequest request)
        {
            // The discount starts at zero and changes only if Apply runs the lambda.
            decimal discount = 0;
            // The lambda copies the discount rate of the found customer. The response gets
            // whatever value discount holds afterwards.
            internalCustomerRepository.FindByWarehouseId(request.WarehouseId).Apply(x => discount = x.Customer.DiscountRate);
            return new GetInternalDiscountForInternalPurchaseResponse {DiscountPercentage = discount};
        }
    }
}
