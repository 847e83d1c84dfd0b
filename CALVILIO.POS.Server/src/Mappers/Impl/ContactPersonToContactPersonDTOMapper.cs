/*
 * Builds a contact person's transfer object. The person holds only warehouse ids, so the
 * warehouses are loaded through the repository and each is shaped by the injected warehouse
 * mapper.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class ContactPersonToContactPersonDTOMapper : IMapper<ContactPerson, ContactPersonDTO>
{
    private readonly IMapper<Address, AddressDTO> addressMapper;
    private readonly IWarehouseRepository warehouseRepository;
    private readonly IMapper<Domain.Warehouse.Warehouse, WarehouseInListDTO> warehouseMapper;

    public ContactPersonToContactPersonDTOMapper(IMapper<Address, AddressDTO> addressMapper, 
        IWarehouseRepository warehouseRepository, 
        IMapper<Domain.Warehouse.Warehouse, WarehouseInListDTO> warehouseMapper)
    {
        this.addressMapper = addressMapper;
        this.warehouseRepository = warehouseRepository;
        this.warehouseMapper = warehouseMapper;
    }

    public ContactPersonDTO Map(ContactPerson source)
    {
        // One repository query by the stored ids. The result feeds the Warehouses array, and one
        // repository call happens per mapped contact.
        var warehouses = warehouseRepository.FindByIds(source.WarehouseIds);
        return new ContactPersonDTO
        {
            Address = addressMapper.Map(source.Address),
            Email = source.Email,
            Id = source.Id,
            Name = source.Name,
            Telephone = source.Telephone,
            Warehouses = warehouses.Select(x => warehouseMapper.Map(x)).ToArray()
        };
    }
}
