/*
 * Adds, deletes and queries working periods through the NHibernate session held by UnitOfWork, so
 * each call needs an active unit of work. A period counts as open while Completed is false. Every
 * read query reaches the workplace through the chain In.Pos.Group.Workplace and compares users and
 * workplaces by Id rather than by instance.
 */
using System;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Attendance;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using NHibernate.Linq;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHWorkingPeriodRepository : IWorkingPeriodRepository
    {
        public WorkingPeriod FindById(int id)
        {
            return UnitOfWork.CurrentSession.Get<WorkingPeriod>(id);
        }

        public void Delete(WorkingPeriod period)
        {
            UnitOfWork.CurrentSession.Delete(period);
        }

        public void Add(WorkingPeriod period)
        {
            UnitOfWork.CurrentSession.Save(period);
        }

        /// <summary>
        /// Both arguments are checked first because their Ids are read inside the query. If several
        /// open periods match, the one with the lowest Id wins. When none matches, FirstOrDefault
        /// gives null before ToMaybe wraps it.
        /// </summary>
        public Maybe<WorkingPeriod> GetCurrentBy(User user, Workplace workplace)
        {
            Check.Require(user != null, "El usuario debe ser != null");
            Check.Require(workplace != null, "El workplace debe ser != null");
            return UnitOfWork.CurrentSession.Query<WorkingPeriod>()
                .Where(x => x.User.Id == user.Id && x.In.Pos.Group.Workplace.Id == workplace.Id && x.Completed == false)
                .OrderBy(x => x.Id).FirstOrDefault().ToMaybe();
        }

        public WorkingPeriod[] GetForUserBetween(User user, Workplace[] workplaces, DateTime startDate, DateTime endDate)
        {
            // The Ids are put in a list so the LINQ provider can turn Contains into a SQL IN over
            // plain values.
            var workplaceIds = workplaces.Select(w => w.Id).ToList();

            // Time parts are dropped, so both bounds fall at midnight. The range stays inclusive
            // on whole business days when BusinessDay holds no time part.
            var from = startDate.Date;
            var to = endDate.Date;

            return UnitOfWork.CurrentSession.Query<WorkingPeriod>()
                .Where(x => x.User.Id == user.Id && workplaceIds.Contains(x.In.Pos.Group.Workplace.Id) && x.Completed &&
                    x.BusinessDay >= from && x.BusinessDay <= to)
                .ToArray();
        }

        /// <summary>
        /// Unlike GetForUserBetween, businessDay is compared as given and is not truncated with
        /// .Date.
        /// </summary>
        public WorkingPeriod[] GetForUserByBusinessDay(User user, Workplace workplace, DateTime businessDay)
        {
            return UnitOfWork.CurrentSession.Query<WorkingPeriod>()
                .Where(x => x.User.Id == user.Id && x.In.Pos.Group.Workplace.Id == workplace.Id
                    && x.BusinessDay == businessDay && x.Completed)
                .ToArray();
        }

        /// <summary>
        /// Returns open periods for every user in the listed workplaces.
        /// </summary>
        public WorkingPeriod[] GetOpened(Workplace[] workplaces)
        {
            var workplaceIds = workplaces.Select(w => w.Id).ToList();
            return UnitOfWork.CurrentSession.Query<WorkingPeriod>()
                .Where(x => workplaceIds.Contains(x.In.Pos.Group.Workplace.Id) && !x.Completed).ToArray();
        }
    }
}
