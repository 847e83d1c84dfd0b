/*
 * Holds an ordered list of price list schedules and, for each sale center, applies the first one
 * that currently fits, or else restores the center's default list. Because the first match wins,
 * the order of Add calls decides which schedule takes effect when several overlap.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Restaurant
{
  public class PriceListScheduler
  {
    private readonly IList<PriceListSchedule> schedules = new List<PriceListSchedule>();

    public IEnumerable<PriceListSchedule> Schedules => schedules.AsEnumerable();

    public void Apply(params SaleCenter[] centers)
    {
      // Centers are handled one by one, and each gets either a matching schedule's list or its own
      // default.
      foreach (var center in centers)
        schedules.FirstOrDefault(x => x.CanBeAppliedTo(center))
            .ToMaybe()
            .Apply(x => x.ApplyTo(center))
            .IfEmpty(() => center.RestoreDefaultPriceList());
    }

    public void Add(PriceListSchedule schedule)
    {
      schedules.Add(schedule);
    }

    public void Clear()
    {
      schedules.Clear();
    }

    public void RemoveAllFrom(PriceList priceList)
    {
      // The matches are copied into an array before removal so the list is not changed while Where
      // is still enumerating it.
      schedules
          .Where(x => x.PriceList == priceList)
          .ToArray()
          .Each(x => schedules.Remove(x));
    }
  }
}
