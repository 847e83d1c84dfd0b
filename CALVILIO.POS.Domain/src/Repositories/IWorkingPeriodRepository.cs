/*
 * Declares storage access for WorkingPeriod entities: lookup by id, add and delete, and queries
 * that filter periods by user, workplaces, date range, business day or open state.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Attendance;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories;

public interface IWorkingPeriodRepository
{
    WorkingPeriod FindById(int id);

    void Delete(WorkingPeriod period);

    void Add(WorkingPeriod period);

    /// <summary>
    /// The result is wrapped in Maybe, so a caller has to handle the empty case itself.
    /// </summary>
    Maybe<WorkingPeriod> GetCurrentBy(User user, Workplace workplace);

    WorkingPeriod[] GetForUserBetween(User user, Workplace[] workplaces, DateTime startDate, DateTime endDate);

    WorkingPeriod[] GetForUserByBusinessDay(User user, Workplace workplace, DateTime businessDay);

    WorkingPeriod[] GetOpened(Workplace[] workplaces);
}
