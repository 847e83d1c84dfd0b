/*
 * Gives access to the single company record and overlays the details of the license owner on it.
 * Get loads the company, requires exactly one company row, and copies the owner's details onto the
 * entity whenever the license owner is not empty. Writes are split into SaveNew, which calls
 * session Save, and UpdateExisting, which calls session Update. The generic Save and Delete throw
 * instead.
 */
using System.Collections.Generic;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Licensing;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHCompanyRepository : ICompanyRepository
    {
        private readonly NHRepository<Company> innerRepository = new NHRepository<Company>();
        /// <summary>
        /// This license container supplies the owner whose details Get overlays on the company. It
        /// is set once, in the constructor.
        /// </summary>
        private readonly LicenseContainer container;

        public NHCompanyRepository(LicenseContainer container)
        {
            this.container = container;
        }

        public void SaveNew(Company company)
        {
            UnitOfWork.CurrentSession.Save(company);
        }

        public void UpdateExisting(Company company)
        {
            UnitOfWork.CurrentSession.Update(company);
        }

        public Company Get()
        {
            // The license owner takes priority: its values replace the fields read from the
            // database on the returned entity.
            var licenseOwner = container.Owner;

            var company = GetCompanyFromDB();

            if(!licenseOwner.IsEmpty())
                UpdateCompanyFromOwner(company, licenseOwner);

            return company;
        }

        private static void UpdateCompanyFromOwner(Company company, LicenseOwner owner)
        {
            // Every listed field is overwritten, including with empty values from the owner. The
            // owner's Phone goes into Telephone.
            company.FiscalName = owner.FiscalName;
            company.BusinessName = owner.BusinessName;
            company.Cif = owner.Cif;
            company.Contact = owner.Contact;
            company.Web = owner.Web;
            company.Telephone = owner.Phone;
            company.Email = owner.Email;
            company.Address = owner.Address;
        }

        private Company GetCompanyFromDB()
        {
            var companies = innerRepository.FindAll();

            // Zero companies or more than one raises a DomainException whose localized message
            // includes the count found.
            if(companies.Count != 1)
                throw new DomainException(Localize.Text(Res.Msg.MSG_INVALID_COMPANY_NUMBER, companies.Count));

            return companies[0];
        }

        #region IRepository Members

        public void Delete(Company entity)
        {
            // Company deletion is refused in every case.
            throw new System.NotSupportedException("No se puede eliminar la compañia");
        }

        public Company FindById(int id)
        {
            return innerRepository.Get(id);
        }

        public IList<Company> FindAll()
        {
            return innerRepository.FindAll();
        }

        public void Save(Company entity)
        {
            // Callers must choose between inserting a new company and updating an existing one, so
            // this generic entry point always throws.
            throw new System.NotSupportedException("Utilice SaveNew() o UpdateExisting()");
        }

        #endregion
    }
}
