/*
 * Post-load listener that, in a standalone installation, names each loaded Workplace after the
 * company. It uses the business name, or the fiscal name when the business name is null or empty.
 * Other installations leave workplaces untouched.
 */
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using NHibernate.Event;

namespace CALVILIO.POS.Infrastructure.NHUtils;

public class WorkplacePostLoadListener : IPostLoadEventListener
{
    private readonly ICompanyRepository companyRepository;
    private readonly bool isStandaloneInstallation;

    public WorkplacePostLoadListener(ICompanyRepository companyRepository, bool isStandaloneInstallation)
    {
        this.companyRepository = companyRepository;
        this.isStandaloneInstallation = isStandaloneInstallation;
    }

    public void OnPostLoad(PostLoadEvent @event)
    {
        if (!isStandaloneInstallation)
        {
            return;
        }

        if (@event.Entity is not Workplace workplace)
        {
            return;
        }

        // The company is fetched from the repository on every Workplace load.
        Company company = companyRepository.Get();
        workplace.Name = string.IsNullOrEmpty(company.BusinessName) ? company.FiscalName : company.BusinessName;
    }
}
