/*
 * Stores coupon settings through a repository that handles logical deletion. It also answers which
 * sale formats created live settings. Both queries by sale format go straight to the current
 * session and ignore rows with a DeletionDate.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHCouponSettingsRepository : ICouponSettingsRepository
    {
        private readonly NHLogicalDeletionRepository<CouponSettings> innerRepository = new NHLogicalDeletionRepository<CouponSettings>();

        public void Save(CouponSettings entity)
        {
            innerRepository.Save(entity);
        }

        public CouponSettings FindById(int id)
        {
            return innerRepository.FindById(id);
        }

        public IList<CouponSettings> FindAll()
        {
            return innerRepository.FindAll();
        }

        public int[] GetAllCreatedBySaleFormatIds()
        {
            // Settings without a CreatedBy are excluded, so every returned id belongs to a sale
            // format. A sale format that created several live settings appears once for each of
            // them.
            return UnitOfWork.CurrentSession.QueryOver<CouponSettings>()
                             .Where(x => x.DeletionDate == null && x.CreatedBy != null)
                             .Select(x => x.CreatedBy.Id)
                             .List<int>()
                             .ToArray();
        }

        public CouponSettings GetByCreatedSaleFormatId(int saleFormatId)
        {
            // Returns null when no live settings exist for the sale format. NHibernate throws if
            // more than one matches.
            return UnitOfWork.CurrentSession.QueryOver<CouponSettings>()
                             .Where(x => x.CreatedBy.Id == saleFormatId && x.DeletionDate == null)
                             .SingleOrDefault();
        }

        public void Delete(CouponSettings entity)
        {
            innerRepository.Delete(entity);
        }
    }
}
