/*
 * Reports whether a customer may be deleted. Deletion is refused when the internal customer
 * repository finds an entry for that customer id, and the response then carries a localized
 * reason.
 */
using System.Text;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Customers
{
	public class CanDeleteCustomerHandler : AutoCommitMessageHandler<CanDeleteCustomerRequest>
	{
        private readonly IInternalCustomerRepository internalCustomerRepository;

		public CanDeleteCustomerHandler(IInternalCustomerRepository internalCustomerRepository)
		{
		    this.internalCustomerRepository = internalCustomerRepository;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(CanDeleteCustomerRequest request)
		{
            var internalCustomer = internalCustomerRepository.FindByCustomerId(request.Id);
            
            var reasonBuilder = new StringBuilder();

            // The lookup result is an optional value. CanBeDeleted is just the negation of its
            // HasValue. The reason text is whatever Apply appended to the builder, so it is empty
            // when nothing was appended.
            internalCustomer
                .Apply(ic => reasonBuilder.AppendLine(Localize.Text(Res.Msg.MSG_CANNOT_DELETE_CUSTOMER_BECAUSE_IT_IS_CONFIGURED_AS_INTERNAL_CUSTOMER)));

            return new CanDeleteCustomerResponse() { CanBeDeleted = !internalCustomer.HasValue, Reason = reasonBuilder.ToString() };
		}
	}
}
