/*
 * Stores lots in the current session, including find-or-create by lot number and daily numbered
 * automatic lots. For products without lot control, both factory methods return Lot.Null instead
 * of creating anything. A newly created lot is saved and flushed before it is returned, so its
 * insert is written immediately.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Warehouse;
using NHibernate;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.Common.System;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHLotRepository : ILotRepository
    {
        public void Add(Lot lot)
        {
            UnitOfWork.CurrentSession.Save(lot);
        }

        public Lot FindById(int id)
        {
            return UnitOfWork.CurrentSession.Get<Lot>(id);
        }

        public void Delete(Lot lot)
        {
            // A lot that still has movements cannot be deleted; a localized DomainException is
            // thrown instead.
            if (lot.GetMovements().Any())
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_LOT_WITH_MOVEMENTS_CANNOT_BE_DELETED));
            }
            UnitOfWork.CurrentSession.Delete(lot);
        }

        public void DeleteMovementsFrom(int sourceId, MovementType type)
        {
            // A bulk HQL delete of every movement with this source id and type. It runs as a
            // single statement and does not update LotMovement entities already loaded in the
            // session.
            UnitOfWork.CurrentSession.CreateQuery("delete LotMovement m where m.Source.Id = :sourceId and m.Source.Type = :movementType")
                .SetParameter("sourceId", sourceId)
                .SetParameter("movementType", type)
                .ExecuteUpdate();
        }

        /// <summary>
        /// A null or empty lot number also yields Lot.Null. SingleOrDefault throws if the product
        /// already has several lots with this number.
        /// </summary>
        public Lot GetOrCreate(string lotNumber, Product product)
        {
            if (!product.HasLotControl || string.IsNullOrEmpty(lotNumber))
            {
                return Lot.Null;
            }
            var existing =
                UnitOfWork.CurrentSession.QueryOver<Lot>()
                .Where(x => x.Product == product && x.Number == lotNumber)
                .SingleOrDefault();
            if (existing != null)
                return existing;
            var lot = Lot.CreateLot(0, product, lotNumber);
            Add(lot);
            UnitOfWork.CurrentSession.Flush();
            return lot;
        }

        /// <summary>
        /// The new lot is numbered after the product's automatic lots created today. For example,
        /// with two already created today, the number is the current date in yyyyMMdd form followed
        /// by /003.
        /// </summary>
        public Lot CreateAutomaticLotFor(Product product)
        {
            if (!product.HasLotControl || !product.GenerateAutomaticLot)
            {
                return Lot.Null;
            }
            Expression<Func<Lot, bool>> lotExpression = x => x.Product == product && x.IsAutomatic && (x.CreationDate.Value.Date == SystemTime.Today());
            var lotsOfToday =
                UnitOfWork.CurrentSession.QueryOver<Lot>()
                .Where(lotExpression)
                .OrderBy(x => x.CreationDate).Desc
                .List().ToArray();
            var lot =
                Lot.CreateAutomaticLot(0, product,
                    string.Format("{0:yyyyMMdd}/{1:000}", SystemTime.Now(), lotsOfToday.Length + 1),
                    product.AutomaticLotNeverExpire);
            Add(lot);
            UnitOfWork.CurrentSession.Flush();
            return lot;
        }
    }
}
