/*
 * Loads and saves the price list scheduler's schedules. Load adds every stored PriceListSchedule
 * in Id order to a new PriceListScheduler. Save replaces the whole stored set with the scheduler's
 * Schedules.
 */
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.Stack.Persistence;
using System.Linq;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    public class NHPriceListSchedulerDAO : IPriceListSchedulerDAO
    {
        [UnitOfWork]
        public PriceListScheduler Load()
        {
            var schedules = UnitOfWork.CurrentSession.Query<PriceListSchedule>().OrderBy(x => x.Id);

            var result = new PriceListScheduler(); 
            foreach (var schedule in schedules)
            {
                result.Add(schedule);
            }
            
            return result;
        }
        
        [UnitOfWork]
        public void Save(PriceListScheduler scheduler)
        {
            // Deletes every stored schedule first, so any schedule not in scheduler.Schedules is
            // removed.
            UnitOfWork.CurrentSession.Delete("from PriceListSchedule");
            foreach (var schedule in scheduler.Schedules)
            {
                UnitOfWork.CurrentSession.Save(schedule);
            }
        }
    }
}
