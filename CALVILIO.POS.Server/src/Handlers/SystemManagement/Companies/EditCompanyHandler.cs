/*
 * Returns the single stored company, fetched with repository.Get and mapped to a CompanyDTO for
 * editing. This handler derives from the plain AbstractMessageHandler, not the auto-commit base,
 * so it opens its own unit-of-work transaction. It reads and maps inside that transaction and
 * commits before returning the response.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.Companies;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

public class EditCompanyHandler : AbstractMessageHandler<EditCompanyRequest>
{
    private readonly ICompanyRepository repository;
    private readonly IMapper<Domain.Restaurant.Company, CompanyDTO> mapper;

    public EditCompanyHandler(ICompanyRepository repository, IMapper<Domain.Restaurant.Company, CompanyDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    public override AbstractMessage Handle(EditCompanyRequest message)
    {
        using (var tx = UnitOfWork.Current.BeginTransaction())
        {
            var company = repository.Get();
            var companyDTO = mapper.Map(company);

            tx.Commit();

            return new EditCompanyResponse { Data = companyDTO };
        }
    }
}
