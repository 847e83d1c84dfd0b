/*
 * Links one price list to one sale center under a Schedule of week days, a time interval and a
 * date range. The fluent methods change that schedule and return the same instance so calls can be
 * chained. dateKind records which date method ran last. CanBeAppliedTo needs the same center and
 * an active schedule, and ApplyTo, which requires that check to pass, makes the list the center's
 * current one.
 */
using System;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Restaurant
{
  public class PriceListSchedule : Entity<PriceListSchedule>
  {
    private readonly PriceList priceList;
    private readonly SaleCenter saleCenter;
    private readonly Schedule schedule;
    private PriceListScheduleDateKind dateKind;

    /// <summary>
    /// Every instance, including ones built through the public constructor, starts with a new
    /// Schedule valid on any date.
    /// </summary>
    private PriceListSchedule()
    {
      schedule = new Schedule();
      ValidOnAnyDate();
    }

    public PriceListSchedule(PriceList priceList, SaleCenter saleCenter)
        : this()
    {
      Check.Require(priceList != null, "La lista de precios no puede ser nula");
      Check.Require(saleCenter != null, "El centro de venta no puede ser nulo");

      this.priceList = priceList;
      this.saleCenter = saleCenter;
    }

    public PriceListSchedule ValidOnAllWeekDays()
    {
      // The keys are copied first so the dictionary is not written to while its key collection is
      // being enumerated. This sets every existing day to true.
      foreach (var d in schedule.Days.Keys.ToArray())
        schedule.Days[d] = true;
      return this;
    }

    public PriceListSchedule ValidOnWeekDays(params DayOfWeek[] newDays)
    {
      schedule.ValidOnWeekDays(newDays);
      return this;
    }

    public PriceListSchedule SetTimeInterval(DateTime start, DateTime end)
    {
      schedule.SetTimeInterval(start, end);
      return this;
    }

    public PriceListSchedule ValidOnlyOn(DateTime singleDay)
    {
      dateKind = PriceListScheduleDateKind.SingleDay;
      // The single day is passed as both ends of the range.
      schedule.ValidEveryYearBetween(singleDay, singleDay);
      return this;
    }

    public PriceListSchedule ValidOnAnyDate()
    {
      dateKind = PriceListScheduleDateKind.Always;
      // The date range covers 1 January to 31 December of the Schedule.VALID_ALWAYS_YEAR_MARKER
      // year, paired with the Always kind.
      schedule.FromDate = new DateTime(Schedule.VALID_ALWAYS_YEAR_MARKER, 1, 1);
      schedule.ToDate = new DateTime(Schedule.VALID_ALWAYS_YEAR_MARKER, 12, 31);
      return this;
    }

    public PriceListSchedule ValidOnlyBetween(DateTime fromDate, DateTime toDate)
    {
      dateKind = PriceListScheduleDateKind.DateRange;
      schedule.ValidEveryYearBetween(fromDate, toDate);
      return this;
    }

    public bool CanBeAppliedTo(SaleCenter center)
    {
      // Both must hold: the center must equal the one given at construction, and the schedule must
      // be active under the left-closed check mode.
      return Equals(saleCenter, center) &&
             schedule.IsActive(Schedule.CheckMode.LeftClosedInterval);
    }

    public void ApplyTo(SaleCenter center)
    {
      // Calling this without first checking CanBeAppliedTo fails the precondition.
      Check.Require(CanBeAppliedTo(center), "No se puede aplicar la tarifa al centro indicado");
      // SaleCenter raises its price-list-changed event only when the list actually differs from
      // the current one.
      center.SetCurrentPriceList(priceList);
    }

    public override string ToString()
    {
      return string.Format("Plafinicación de Tarifas/{0}", Id);
    }

    public PriceList PriceList
    {
      get { return priceList; }
    }

    public SaleCenter SaleCenter
    {
      get { return saleCenter; }
    }

    public DateTime StartTime
    {
      get { return schedule.StartTime; }
    }

    public DateTime EndTime
    {
      get { return schedule.EndTime; }
    }

    public PriceListScheduleDateKind DateKind
    {
      get { return dateKind; }
    }

    public DateTime FromDate
    {
      get { return schedule.FromDate; }
    }

    public DateTime ToDate
    {
      get { return schedule.ToDate; }
    }

    /// <summary>
    /// This and the other day properties read and write the schedule's day flags directly,
    /// independent of ValidOnWeekDays.
    /// </summary>
    public bool Monday
    {
      get { return schedule.Days[DayOfWeek.Monday]; }
      set { schedule.Days[DayOfWeek.Monday] = value; }
    }

    public bool Tuesday
    {
      get { return schedule.Days[DayOfWeek.Tuesday]; }
      set { schedule.Days[DayOfWeek.Tuesday] = value; }
    }

    public bool Wednesday
    {
      get { return schedule.Days[DayOfWeek.Wednesday]; }
      set { schedule.Days[DayOfWeek.Wednesday] = value; }
    }

    public bool Thursday
    {
      get { return schedule.Days[DayOfWeek.Thursday]; }
      set { schedule.Days[DayOfWeek.Thursday] = value; }
    }

    public bool Friday
    {
      get { return schedule.Days[DayOfWeek.Friday]; }
      set { schedule.Days[DayOfWeek.Friday] = value; }
    }

    public bool Saturday
    {
      get { return schedule.Days[DayOfWeek.Saturday]; }
      set { schedule.Days[DayOfWeek.Saturday] = value; }
    }

    public bool Sunday
    {
      get { return schedule.Days[DayOfWeek.Sunday]; }
      set { schedule.Days[DayOfWeek.Sunday] = value; }
    }
  }
}
