/*
 * Deletes an internal customer by id and registers an audit event describing the removed record.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.InternalCustomer
{
    public class DeleteInternalCustomerHandler : AutoCommitMessageHandler<DeleteInternalCustomerRequest>
    {
        private readonly IInternalCustomerRepository repository;
        private readonly IAuditEventDAO auditory;

        public DeleteInternalCustomerHandler(IInternalCustomerRepository repository, IAuditEventDAO auditory)
        {
            this.repository = repository;
            this.auditory = auditory;
        }

        /// <summary>
        /// Steps run in a fixed order: load, delete, then audit; the entity is kept in a local so
        /// Audit.String can still describe it after the repository has removed it.
        /// </summary>
        protected override AbstractMessage Process(DeleteInternalCustomerRequest request)
        {
            Domain.Restaurant.InternalCustomer internalCustomer = repository.FindById(request.Id);
            repository.Delete(internalCustomer);
            // The event type InternalCustomer_Delete and the request itself go into the record,
            // with the deletion message text formatted from the entity.
            auditory.Register(Audit
                              .Event(AuditEventType.InternalCustomer_Delete, request)
                              .Text(Res.Msg.MSG_INTERNAL_CUSTOMER_DELETED, Audit.String(internalCustomer))
                              );
            
            return new DeleteInternalCustomerResponse();
        }
    }
}
