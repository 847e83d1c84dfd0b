/*
 * Overwrites the stored company with the values from the edit form and audits the change. Handle
 * opens a transaction, and GetCompany loads the single company and copies the DTO onto it.
 * UpdateExisting then persists it, the audit event records text and details of the new state, and
 * only then does the transaction commit. The response carries no data.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.Companies;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

public class SaveCompanyHandler : AbstractMessageHandler<SaveCompanyRequest>
{
    private readonly ICompanyRepository repository;
    private readonly IAuditEventDAO auditory;
    private readonly IMapper<CALVILIO.POS.Bus.Sales.Tickets.DTOs.AddressDTO, CALVILIO.POS.Common.Restaurant.Address> mapper;

    public SaveCompanyHandler(
        ICompanyRepository repository,
        IAuditEventDAO auditory,
        IMapper<CALVILIO.POS.Bus.Sales.Tickets.DTOs.AddressDTO, CALVILIO.POS.Common.Restaurant.Address> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
        this.auditory = auditory;
    }

    public override AbstractMessage Handle(SaveCompanyRequest message)
    {
        using (var tx = UnitOfWork.Current.BeginTransaction())
        {
            // The loaded entity is edited rather than replaced, so any Company field the DTO does
            // not carry keeps its stored value.
            var company = GetCompany(message.Data);
            repository.UpdateExisting(company);

            auditory.Register(
                Services.Audit.Event(AuditEventType.Company_Save, message)
                    .Text(Res.Msg.MSG_COMPANY_UPDATED, Audit.String(company))
                    .Details(Audit.Details(company)));

            tx.Commit();
        }

        return new SaveCompanyResponse();
    }

    /// <summary>
    /// Every text field is trimmed before assignment, so " abc " is stored as "abc". The DTO must
    /// therefore supply non-null strings for all of them.
    /// </summary>
    private Domain.Restaurant.Company GetCompany(CompanyDTO dto)
    {
        var company = repository.Get();
        // The address passes through the mapper from the ticket AddressDTO type into the domain
        // Address.
        company.Address = mapper.Map(dto.Address);
        company.BusinessName = dto.BusinessName.Trim();
        company.Cif = dto.Cif.Trim();
        company.Email = dto.Email.Trim();
        company.FiscalName = dto.FiscalName.Trim();
        company.Telephone = dto.Telephone.Trim();
        company.Web = dto.Web.Trim();
        company.Contact = dto.Contact.Trim();

        return company;
    }
}
