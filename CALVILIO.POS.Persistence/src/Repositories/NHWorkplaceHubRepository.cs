/*
 * Workplace repository for a setup with several workplaces. Save, Delete, FindById and FindAll go
 * to an NHLogicalDeletionRepository. Lookups by global id and connection token query the session
 * directly and skip rows whose DeletionDate is set. Get is refused, because no single workplace
 * can be picked.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Restaurant;
using System.Collections.Generic;
using NHibernate;
using CALVILIO.Stack.Persistence;
using NHibernate.Linq;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHWorkplaceHubRepository : IWorkplaceRepository
    {
        /// <summary>
        /// Owned by this repository and shared by Save, Delete, FindById and FindAll.
        /// </summary>
        readonly NHLogicalDeletionRepository<Workplace> innerRepository =
            new NHLogicalDeletionRepository<Workplace>();

        public void Delete(Workplace entity)
        {
            innerRepository.Delete(entity);
        }

        public Workplace FindById(int id)
        {
            return innerRepository.FindById(id);
        }

        public IList<Workplace> FindAll()
        {
            return innerRepository.FindAll();
        }

        /// <summary>
        /// Always throws a DomainException with a localized message, so callers here must look
        /// workplaces up by id, global id or token.
        /// </summary>
        public Workplace Get()
        {
            throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_GET_UNIQUE_WORKPLACE));
        }

        /// <summary>
        /// Workplaces with a DeletionDate are ignored. SingleOrDefault throws if two non-deleted
        /// workplaces share the same globalId.
        /// </summary>
        public Workplace FindByGlobalId(string globalId)
        {
            return UnitOfWork.CurrentSession
                    .QueryOver<Workplace>()
                    .Where(x => x.DeletionDate == null && x.GlobalId == globalId)
                    .SingleOrDefault();
        }
        /// <summary>
        /// Each of the eighteen invoice, refund, sales-order and delivery-note series associations,
        /// in plain, Training and Web variants, gets SelectMode.Skip so this query does not select
        /// it. A new series property on Workplace needs the same choice made here. As in
        /// FindByGlobalId, deleted workplaces are excluded, and SingleOrDefault throws on duplicate
        /// tokens.
        /// </summary>
        public Workplace FindByConnectionToken(string connectionToken)
        {
            return UnitOfWork.CurrentSession
                    .QueryOver<Workplace>()
                    .Where(x => x.DeletionDate == null && x.ConnectionToken == connectionToken)
                    .Fetch(SelectMode.Skip, x => x.BasicInvoiceSerie)
                    .Fetch(SelectMode.Skip, x => x.StandardInvoiceSerie)
                    .Fetch(SelectMode.Skip, x => x.BasicRefundSerie)
                    .Fetch(SelectMode.Skip, x => x.StandardRefundSerie)
                    .Fetch(SelectMode.Skip, x => x.SalesOrderSerie)
                    .Fetch(SelectMode.Skip, x => x.DeliveryNoteSerie)
                    .Fetch(SelectMode.Skip, x => x.TrainingBasicInvoiceSerie)
                    .Fetch(SelectMode.Skip, x => x.TrainingStandardInvoiceSerie)
                    .Fetch(SelectMode.Skip, x => x.TrainingBasicRefundSerie)
                    .Fetch(SelectMode.Skip, x => x.TrainingStandardRefundSerie)
                    .Fetch(SelectMode.Skip, x => x.TrainingSalesOrderSerie)
                    .Fetch(SelectMode.Skip, x => x.TrainingDeliveryNoteSerie)
                    .Fetch(SelectMode.Skip, x => x.WebBasicInvoiceSerie)
                    .Fetch(SelectMode.Skip, x => x.WebStandardInvoiceSerie)
                    .Fetch(SelectMode.Skip, x => x.WebBasicRefundSerie)
                    .Fetch(SelectMode.Skip, x => x.WebStandardRefundSerie)
                    .Fetch(SelectMode.Skip, x => x.WebDeliveryNoteSerie)
                    .Fetch(SelectMode.Skip, x => x.WebSalesOrderSerie)
                    .SingleOrDefault();
        }

        public void Save(Workplace entity)
        {
            innerRepository.Save(entity);
        }
    }
}
