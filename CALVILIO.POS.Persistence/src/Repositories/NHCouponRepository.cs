/*
 * Persists coupons and queries them by code or by the line that created them. Every Save raises a
 * CouponUpdatedEvent after storing the coupon, so listeners see each saved or reassigned coupon.
 * Reassigning a coupon deletes it and saves the replacement that Coupon.Reasing builds. Delete
 * raises no event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHCouponRepository : ICouponRepository
    {
        private readonly NHRepository<Coupon> innerRepository = new NHRepository<Coupon>();

        public void Save(Coupon entity)
        {
            innerRepository.Save(entity);
            // The event is raised only after the inner Save returns, so if the save throws, no
            // event is sent.
            DomainEvents.Raise(new CouponUpdatedEvent(entity));
        }

        public Coupon FindById(int id)
        {
            return innerRepository.Get(id);
        }

        public IList<Coupon> FindAll()
        {
            return innerRepository.FindAll();
        }

        public Coupon FindByCode(string code)
        {
            // SingleOrDefault returns null for an unknown code and throws if several coupons share
            // the code.
            return UnitOfWork.CurrentSession.Query<Coupon>()
                                          .SingleOrDefault(x => x.Code == code);
        }

        public IEnumerable<Coupon> GetAllCreatedByLineId(Guid lineId)
        {
            return UnitOfWork.CurrentSession.Query<Coupon>()
                                          .Where(c => c.SourceLineId == lineId)
                                          .ToList();
        }

        public void Reasing(Coupon coupon, Guid newTargetLine)
        {
            Delete(coupon);
            // At flush, NHibernate runs pending inserts before pending deletes. Flushing here
            // sends the delete to the database before the insert of the replacement coupon. The
            // following Save also raises a CouponUpdatedEvent for the new coupon.
            UnitOfWork.CurrentSession.Flush();
            Save(Coupon.Reasing(coupon, newTargetLine));
        }

        public void Delete(Coupon entity)
        {
            innerRepository.Delete(entity);
        }
    }
}
