/*
 * Builds the company transfer object and delegates the nested address to the injected address
 * mapper.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Licensing;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class CompanyToCompanyDTOMapper : IMapper<Company, CompanyDTO>
{
    private readonly IMapper<Address, AddressDTO> mapper;
    /// <summary>
    /// License data; whether its owner is empty decides the editability flag.
    /// </summary>
    private readonly LicenseContainer container;

    public CompanyToCompanyDTOMapper(IMapper<Address, AddressDTO> mapper, LicenseContainer container)
    {
        this.mapper = mapper;
        this.container = container;
    }

    /// <summary>
    /// IsEditable is true only when the license container's owner is empty, so a company tied to a
    /// licensed owner is shown read-only.
    /// </summary>
    public CompanyDTO Map(Company source)
    {
        return new CompanyDTO
        {
            BusinessName = source.BusinessName,
            FiscalName = source.FiscalName,
            Cif = source.Cif,
            Address = mapper.Map(source.Address),
            Email = source.Email,
            Id = source.Id,
            Telephone = source.Telephone,
            Web = source.Web,
            IsEditable = container.Owner.IsEmpty(),
            Contact = source.Contact
        };
    }
}
