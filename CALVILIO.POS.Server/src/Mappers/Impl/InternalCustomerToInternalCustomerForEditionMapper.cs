/*
 * Builds the edit view of an internal customer. It takes the customer and warehouse currently
 * linked, plus the full lists of customers and warehouses to choose from. Every entry, linked or
 * listed, goes through the same pair of list mappers, so the linked items have the same shape as
 * the choices.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using System.Linq;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class InternalCustomerToInternalCustomerForEditionMapper : IMapper<InternalCustomer, InternalCustomerForEditionDTO>
    {
        /// <summary>
        /// Used both for the linked customer and for each entry in ExistingCustomers.
        /// </summary>
        private readonly IMapper<Customer, CustomerInListDTO> customerMapper;
        private readonly ICustomerRepository customerRepository;
        private readonly IMapper<Warehouse, WarehouseInListDTO> warehouseMapper;
        private readonly IWarehouseRepository warehouseRepository;

        public InternalCustomerToInternalCustomerForEditionMapper(IMapper<Customer,
            CustomerInListDTO> customerMapper, ICustomerRepository customerRepository, IMapper
            <Warehouse, WarehouseInListDTO> warehouseMapper, IWarehouseRepository warehouseRepository)
        {
            this.customerMapper = customerMapper;
            this.customerRepository = customerRepository;
            this.warehouseMapper = warehouseMapper;
            this.warehouseRepository = warehouseRepository;
        }

        /// <summary>
        /// Every call reads all customers and all warehouses from their repositories. The work
        /// therefore grows with the size of those tables, not with the single customer being
        /// mapped.
        /// </summary>
        public InternalCustomerForEditionDTO Map(InternalCustomer source)
        {
            return new InternalCustomerForEditionDTO
            {
                Id = source.Id,
                Customer = customerMapper.Map(source.Customer),
                ExistingCustomers = customerRepository.FindAll()
                    .Select(customerMapper.Map)
                    .ToArray(),
                CustomerWarehouse = warehouseMapper.Map(source.CustomerWarehouse),
                ExistingWarehouses = warehouseRepository.FindAll()
                    .Select(warehouseMapper.Map)
                    .ToArray()
            };
        }
    }
}
