/*
 * Creates or updates a customer type from the edit DTO and records an audit event for it. Handle
 * opens a transaction from the current unit of work and resolves the entity through
 * GetCustomerType. It then saves the entity, registers the audit entry and commits last, so the
 * save and the audit entry go through the same transaction.
 */
using System;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CustomerTypes
{
    public class SaveCustomerTypeHandler : AbstractMessageHandler<SaveCustomerTypeRequest>
	{
		private readonly ICustomerTypeRepository repository;
		private readonly IAuditEventDAO auditory;

		public SaveCustomerTypeHandler(ICustomerTypeRepository repository, IAuditEventDAO auditory)
		{
			this.repository = repository;
		    this.auditory = auditory;
		}

        public override Bus.Common.Messages.AbstractMessage Handle(SaveCustomerTypeRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                CustomerType customerType = GetCustomerType(message.Data);
                repository.Save(customerType);
                auditory.Register(
                    Audit.Event(AuditEventType.CustomerType_Save, message)
                        .Text(Res.Msg.MSG_CUSTOMER_TYPE_SAVED, Audit.String(customerType))
                        .Details(Audit.Details(customerType))
                    );
                transaction.Commit();
            }

            return new SaveCustomerTypeResponse();
        }

		private CustomerType GetCustomerType(Bus.SystemManagement.DTOs.CustomerTypeForEditionDTO dto)
		{
            // An Id of zero marks a new record. It builds a fresh CustomerType with an empty name,
            // which the next line replaces. Any other Id loads the stored entity, which is then
            // overwritten.
            var customerType = dto.Id == 0 ? new CustomerType("") : repository.FindById(dto.Id);
			// The name is trimmed before saving, so "  Terrace " is stored as "Terrace".
			customerType.Name = dto.Name.Trim();
            return customerType;
		}
	}
}
