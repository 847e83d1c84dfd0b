/*
 * Handles coupon print templates by passing every operation, Save, Delete, FindById and FindAll,
 * to a repository that handles logical deletion. No logic of its own is added here.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHCouponPrintTemplateRepository : ICouponPrintTemplateRepository
    {
        private readonly NHLogicalDeletionRepository<CouponPrintTemplate> inner =
            new NHLogicalDeletionRepository<CouponPrintTemplate>();


        public void Save(CouponPrintTemplate entity)
        {
            inner.Save(entity);
        }

        public void Delete(CouponPrintTemplate entity)
        {
            inner.Delete(entity);
        }

        public CouponPrintTemplate FindById(int id)
        {
            return inner.FindById(id);
        }

        public IList<CouponPrintTemplate> FindAll()
        {
            return inner.FindAll();
        }
    }
}
