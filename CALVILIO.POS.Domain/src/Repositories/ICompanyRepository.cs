/*
 * Keeps company records with separate insert and update calls, and a Get that takes no key.
 */
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface ICompanyRepository : IRepository<Company>
	{
        void SaveNew(Company company);
        void UpdateExisting(Company company);
        Company Get();
    }
}
