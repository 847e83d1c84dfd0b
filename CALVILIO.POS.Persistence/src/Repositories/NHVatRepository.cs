/*
 * Reads VAT rates through an NHRepository<Vat> and writes them only through SaveNew and
 * UpdateExisting, which call the session's Save and Update directly. The generic Save and Delete
 * always throw NotSupportedException, so VAT rows cannot be removed here and callers must state
 * whether a rate is new.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;

namespace CALVILIO.POS.Persistence.Repositories {
    public class NHVatRepository : IVatRepository {
        readonly NHRepository<Vat> innerRepository = new NHRepository<Vat>();

        #region IVatRepository Members

        public Vat FindById(int id) {
            return innerRepository.Get(id);
        }


        public IList<Vat> FindAll() {
            // A criteria with no restrictions returns every VAT row, in no set order.
            var crit = DetachedCriteria.For<Vat>();
            return innerRepository.FindByCriteria(crit);
        }

        public void SaveNew(Vat vat) {
            UnitOfWork.CurrentSession.Save(vat);
        }

        public void UpdateExisting(Vat vat) {
            UnitOfWork.CurrentSession.Update(vat);
        }

        public void Delete(Vat entity) {
            throw new NotSupportedException("No se pueden eliminar los Vat");
        }

        public void Save(Vat entity) {
            throw new NotSupportedException("Utilice SaveNew() o UpdateExisting()");
        }

        #endregion
    }
}
