/*
 * Persists DigitalMenu entities through a generic NHRepository. An injected license manager limits
 * how many of those menus are treated as licensed.
 */
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Licensing;
using NHibernate.Criterion;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHDigitalMenuRepository : IDigitalMenuRepository
    {
        private readonly ILicenseManager licenseManager;
        public NHDigitalMenuRepository(ILicenseManager licenseManager)
        {
            this.licenseManager = licenseManager;
        }

        public void Save(DigitalMenu entity)
        {
            internalRepository.Save(entity);
        }

        public void Delete(DigitalMenu entity)
        {
            internalRepository.Delete(entity);
        }

        public DigitalMenu FindById(int id)
        {
            return internalRepository.Get(id);
        }

        public IList<DigitalMenu> FindAll()
        {
            return internalRepository.FindAll();
        }

        /// <summary>
        /// Menus are sorted by ascending Id and only the first N are kept, where N is the license
        /// total for "SmartMenu". For example, menus 3, 5 and 9 with 2 licenses yield 3 and 5. A
        /// total of zero or less yields an empty list.
        /// </summary>
        public IEnumerable<DigitalMenu> FindAllLicensed()
        {            
            var digitalMenus=FindAll().OrderBy(x=>x.Id)
                .ToArray();

            var totalSmartMenuLicenses = licenseManager.GetTotalLicenses("SmartMenu");
            
            return digitalMenus.Take(totalSmartMenuLicenses)
                .ToList();
        }

        public DigitalMenu FindByGlobalId(string globalId)
        {
            // Returns null when no menu has this GlobalId; more than one match makes the query
            // fail.
            return UnitOfWork.CurrentSession.QueryOver<DigitalMenu>()
                .Where(x => x.GlobalId == globalId)
                .SingleOrDefault();
        }

        readonly NHRepository<DigitalMenu> internalRepository = new NHRepository<DigitalMenu>();
    }
}
