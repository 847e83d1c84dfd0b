/*
 * Deletes the customer type whose id comes in the request and records an audit event for the
 * deletion. Unlike the handlers here that open their own transaction, this one does no transaction
 * handling and leaves that to its base class.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CustomerTypes
{
    public class DeleteCustomerTypeHandler : AutoCommitMessageHandler<DeleteCustomerTypeRequest>
    {
        private readonly ICustomerTypeRepository customerTypeRepository;
        private readonly IAuditEventDAO auditory;

        public DeleteCustomerTypeHandler(ICustomerTypeRepository customerTypeRepository, IAuditEventDAO auditory)
        {
            this.customerTypeRepository = customerTypeRepository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(DeleteCustomerTypeRequest request)
        {
            CustomerType customerType = customerTypeRepository.FindById(request.Id);
            customerTypeRepository.Delete(customerType);

            // The audit text is built from the entity loaded before the delete, so it can still
            // describe the removed customer type; the request is attached to the event as well.
            auditory.Register(Audit.Event(CALVILIO.POS.Bus.Security.DTOs.AuditEventType.CustomerType_Deleted, request).Text(Res.Msg.MSG_CUSTOMER_TYPE_DELETED, Audit.String(customerType)));
            return new DeleteCustomerTypeResponse();
        }
    }
}
