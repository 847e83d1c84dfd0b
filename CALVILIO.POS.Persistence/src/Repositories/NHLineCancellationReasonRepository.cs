/*
 * Line cancellation reasons stored with logical deletion, plus two lookups by text and by
 * kitchen-printing flag that query the session directly.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using NHibernate.Linq;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHLineCancellationReasonRepository : ILineCancellationReasonRepository
    {
        readonly NHLogicalDeletionRepository<LineCancellationReason> innerRepository = new NHLogicalDeletionRepository<LineCancellationReason>();

        public void Save(LineCancellationReason entity)
        {
            innerRepository.Save(entity);
        }

        public void Delete(LineCancellationReason entity)
        {
            innerRepository.Delete(entity);
        }

        public LineCancellationReason FindById(int id)
        {
            return innerRepository.FindById(id);
        }

        public IList<LineCancellationReason> FindAll()
        {
            // The undeleted reasons are loaded first and then sorted by Priority in memory.
            return innerRepository.FindAll().OrderBy(x => x.Priority).ToList();
        }

        /// <summary>
        /// IsInsensitiveLike with no match mode compares the whole text case-insensitively.
        /// SingleOrDefault returns null when nothing matches and throws if several reasons match.
        /// Neither this method nor GetIgnoredKitchenReasons filters on DeletionDate.
        /// </summary>
        public LineCancellationReason GetByText(string cancelReason)
        {
            return
                UnitOfWork.CurrentSession.QueryOver<LineCancellationReason>()
                .WhereRestrictionOn(x => x.Text)
                .IsInsensitiveLike(cancelReason)
                .SingleOrDefault();
        }

        /// <summary>
        /// Returns the texts of reasons whose PrintInKitckenPrinter flag is false.
        /// </summary>
        public string[] GetIgnoredKitchenReasons()
        {
            return
                UnitOfWork.CurrentSession.QueryOver<LineCancellationReason>()
                .Where(x => x.PrintInKitckenPrinter == false)
                .Select(x => x.Text)
                .List<string>().ToArray();
        }
    }
}
