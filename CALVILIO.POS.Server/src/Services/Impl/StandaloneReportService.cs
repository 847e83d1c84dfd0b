/*
 * Report service that ignores the selected POS groups and always builds company info from the
 * single company the company repository returns.
 */
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Services.Impl;

public class StandaloneReportService(
    ICompanyRepository companyRepository,
    IReportDAO dao,
    IPosGroupRepository posGroupRepository,
    ISupplierRepository supplierRepository)
    : ReportService(companyRepository, dao, posGroupRepository, supplierRepository)
{
    protected override CompanyInfo GetCompanyInfo(int[] selectedPosGroupIds)
    {
        return CompanyInfo.ForCompany(companyRepository.Get());
    }
}
