/*
 * Builds the empty edit form for a new internal customer: nothing is loaded or created in the
 * domain, only the lists of choices the form needs.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.InternalCustomer
{
    using Warehouse = CALVILIO.POS.Domain.Warehouse.Warehouse;
    /// <summary>
    /// The four injected collaborators come in pairs, each a repository plus the mapper that turns
    /// its entities into list DTOs.
    /// </summary>
    public class CreateInternalCustomerHandler : AutoCommitMessageHandler<CreateInternalCustomerRequest>
    {
        private readonly IWarehouseRepository warehouseRepository;
        private readonly IMapper<Warehouse, WarehouseInListDTO> warehouseMapper;
        private readonly ICustomerRepository customerRepository;
        private readonly IMapper<Customer, CustomerInListDTO> customerMapper;


        public CreateInternalCustomerHandler(IWarehouseRepository warehouseRepository,
                                             IMapper<Warehouse, WarehouseInListDTO> warehouseMapper,
                                             ICustomerRepository customerRepository,
                                             IMapper<Customer, CustomerInListDTO> customerMapper)
        {
            this.warehouseRepository = warehouseRepository;
            this.warehouseMapper = warehouseMapper;
            this.customerRepository = customerRepository;
            this.customerMapper = customerMapper;
        }

        /// <summary>
        /// Every stored warehouse and every stored customer is mapped into ExistingWarehouses and
        /// ExistingCustomers, so the client can pick the pair that SaveInternalCustomerHandler
        /// later resolves by id; each list is turned into an array here, so both queries run before
        /// the response is returned.
        /// </summary>
        protected override AbstractMessage Process(CreateInternalCustomerRequest request)
        {
            return new CreateInternalCustomerResponse()
            {
                Data = new InternalCustomerForEditionDTO()
                {
                    ExistingWarehouses = warehouseRepository.FindAll().Select(warehouseMapper.Map).ToArray(),
                    ExistingCustomers = customerRepository.FindAll().Select(customerMapper.Map).ToArray()
                }
                
            };
        }
    }
}
