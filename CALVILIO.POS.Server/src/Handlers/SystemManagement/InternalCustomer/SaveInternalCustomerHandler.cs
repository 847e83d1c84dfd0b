/*
 * Stores an internal customer from its edition DTO: it either loads the existing record or starts
 * a new one, links it to the chosen warehouse and customer, saves it and registers an audit event
 * with the record's details.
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
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.InternalCustomer
{
    public class SaveInternalCustomerHandler : AutoCommitMessageHandler<SaveInternalCustomerRequest>
    {
        private readonly IInternalCustomerRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly IWarehouseRepository warehouseRepository;
        private readonly ICustomerRepository customerRepository;

        public SaveInternalCustomerHandler(IInternalCustomerRepository repository,
                                           IAuditEventDAO auditory,
                                           IWarehouseRepository warehouseRepository,
                                           ICustomerRepository customerRepository)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.warehouseRepository = warehouseRepository;
            this.customerRepository = customerRepository;
        }

        protected override AbstractMessage Process(SaveInternalCustomerRequest request)
        {
            // The entity is fully assembled before Save, and the audit follows Save, so the
            // details logged are those of the entity as it was handed to the repository.
            Domain.Restaurant.InternalCustomer internalCustomer = GetInternalCustomer(request.Data);
            repository.Save(internalCustomer);
            auditory.Register(Audit
                              .Event(AuditEventType.InternalCustomer_Save, request)
                              .Text(Res.Msg.MSG_INTERNAL_CUSTOMER_SAVED, Audit.String(internalCustomer))
                              .Details(Audit.Details(internalCustomer)));

            return new SaveInternalCustomerResponse();
        }

        /// <summary>
        /// Id 0 means a new record and any other value loads that record; for example Id 0 gives a
        /// fresh InternalCustomer while Id 12 loads record 12.
        /// </summary>
        private Domain.Restaurant.InternalCustomer GetInternalCustomer(InternalCustomerForEditionDTO dto)
        {
            Domain.Restaurant.InternalCustomer internalCustomer = dto.Id != 0 ? repository.FindById(dto.Id):
                                                           new Domain.Restaurant.InternalCustomer();

            // Only these two links are taken from the DTO, each resolved by id through its own
            // repository, so the DTO's CustomerWarehouse and Customer must not be null.
            internalCustomer.CustomerWarehouse = warehouseRepository.FindById(dto.CustomerWarehouse.Id);
            internalCustomer.Customer = customerRepository.FindById(dto.Customer.Id);

            return internalCustomer;
        }
    }
}
