/*
 * Deletes a customer and audits the deletion. Before the entity is removed, its price list
 * reference is cleared and its special prices are replaced by an empty set. Then the delete and
 * the audit entry run in the same Process call.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Customers
{
	public class DeleteCustomerHandler : AutoCommitMessageHandler<DeleteCustomerRequest>
	{	
        private readonly ICustomerRepository customerRepository;
        private readonly IAuditEventDAO auditory;
        private readonly ICustomerSpecialPriceRepository specialPriceRepository;

		public DeleteCustomerHandler(ICustomerRepository customerRepository,
            IAuditEventDAO auditory,
            ICustomerSpecialPriceRepository specialPriceRepository)
		{
			this.auditory = auditory;
            this.customerRepository = customerRepository;
		    this.specialPriceRepository = specialPriceRepository;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(DeleteCustomerRequest request)
		{
            var customer = customerRepository.FindById(request.Id);
            customer.PriceList = null;
		    // Passing an empty sequence for this customer's id leaves no special prices listed for
		    // the customer being deleted.
		    specialPriceRepository.UpdateByCustomerId(customer.Id, Enumerable.Empty<Domain.Offers.CustomerSpecialPrice>());
            customerRepository.Delete(customer);
            // The audit text is built from the entity object still held in memory after Delete, so
            // it can still describe the removed customer.
            auditory.Register(Audit.Event(AuditEventType.Customer_Delete, request).Text(Res.Msg.MSG_CUSTOMER_DELETED, Audit.String(customer)));
            return new DeleteCustomerResponse();
		}
	}
}
