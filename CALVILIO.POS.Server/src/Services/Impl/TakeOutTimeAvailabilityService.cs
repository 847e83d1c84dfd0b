/*
 * Works out which upcoming 15-minute pickup slots should be blocked for take-away and for
 * delivery. GetTimeAvailability reads the workplace's take-away and delivery settings and passes
 * their services to GetMaxAvailabilities, which builds one capacity record per slot where a
 * service is active. It then loads the order counts for the covered time range and hands both to
 * Merge. Merge compares counts against capacities slot by slot, using the private capacity checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CheckMode = CALVILIO.POS.Domain.Restaurant.Schedule.CheckMode;

namespace CALVILIO.POS.Server.Services.Impl;

public class TakeOutTimeAvailabilityService : ITakeOutTimeAvailabilityService
{
    /// <summary>
    /// Supplies the workplace whose take-away and delivery settings define the services and how
    /// many days ahead orders are allowed.
    /// </summary>
    private readonly IWorkplaceRepository workplaceRepository;

    /// <summary>
    /// Supplies existing order counts per slot time, queried for the range the generated slots
    /// cover.
    /// </summary>
    private readonly ITakeOutOrdersDAO salesOrderDAO;

    public TakeOutTimeAvailabilityService(IWorkplaceRepository workplaceRepository, ITakeOutOrdersDAO salesOrderDAO)
    {
        this.workplaceRepository = workplaceRepository;
        this.salesOrderDAO = salesOrderDAO;
    }

    public TakeOutTimeAvailability GetTimeAvailability()
    {
        var workplace = this.workplaceRepository.Get();

        // When the settings are absent, the services default to an empty list and the day limit
        // defaults to 0 (below), so that side contributes no slots.
        var takeAwayServices = workplace.SmartMenuPaymentSettings.TakeAwaySettings.ToMaybe()
            .Convert(s => s.Services).GetValueOr([]);

        var deliveryServices = workplace.SmartMenuPaymentSettings.DeliverySettings.ToMaybe()
            .Convert(s => s.Services).GetValueOr([]);

        var takeAwayMaxOrderDays = workplace.SmartMenuPaymentSettings.TakeAwaySettings.ToMaybe()
            .Convert(x => x.MaxOrderDays).GetValueOr(0);

        var deliveryMaxOrderDays = workplace.SmartMenuPaymentSettings.DeliverySettings.ToMaybe()
            .Convert(x => x.MaxOrderDays).GetValueOr(0);

        // The larger day limit sets the horizon for both sides; each slot still records a separate
        // capacity per side.
        var maxOrderDays = Math.Max(takeAwayMaxOrderDays, deliveryMaxOrderDays);

        var maxAvailabilities = GetMaxAvailabilities(takeAwayServices, deliveryServices, maxOrderDays);

        // With no active slots there is nothing to block, so a default result is returned and the
        // order query is skipped.
        if (!maxAvailabilities.Any())
        {
            return new TakeOutTimeAvailability();
        }

        var fromTime = maxAvailabilities.Min(x => x.Time);

        var toTime = maxAvailabilities.Max(x => x.Time);

        // The time range spans from the first to the last generated slot, so every order count
        // Merge might need is fetched in one query.
        var orders = this.salesOrderDAO.GetByTime(fromTime, toTime).ToArray();

        return Merge(maxAvailabilities, orders);
    }

    /// <summary>
    /// Capacity of one slot, where a side with no active service has a maximum of 0.
    /// </summary>
    public class MaxAvailabilities
    {
        public DateTime Time { get; set; }

        public int MaxTakeAwayOrders { get; set; }

        public int MaxDeliveryOrders { get; set; }
    }

    public static MaxAvailabilities[] GetMaxAvailabilities(
        IEnumerable<TakeOutService> takeAwayServices,
        IEnumerable<TakeOutService> deliveryServices,
        int maxOrderDays)
    {
        var now = CALVILIO.Common.System.SystemTime.Now();

        var baseTime = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, second: 0);

        // Last second of the day before today plus maxOrderDays, so 1 covers the rest of today and
        // 0 yields no slots.
        var toTime = baseTime.Date.AddDays(maxOrderDays).AddSeconds(-1);

        var result = new List<MaxAvailabilities>();

        // Rounds up to the next quarter hour, so 10:07 becomes 10:15, while 10:15 stays as the
        // current slot.
        var time = baseTime.Minute % 15 == 0 ? baseTime : baseTime.AddMinutes(-baseTime.Minute % 15 + 15);

        var takeAwayServicesArray = takeAwayServices.OrderBy(x => x.Schedule.StartTime).ToArray();
        var deliveryServicesArray = deliveryServices.OrderBy(x => x.Schedule.StartTime).ToArray();

        while (time <= toTime)
        {
            // Because services are sorted by start time, when several schedules are active at once
            // the one starting latest supplies the capacity.
            var takeAwayService = takeAwayServicesArray.LastOrDefault(x => x.Schedule.IsActiveOn(time, CheckMode.ClosedInverval));
            var deliveryService = deliveryServicesArray.LastOrDefault(x => x.Schedule.IsActiveOn(time, CheckMode.ClosedInverval));

            if (takeAwayService is not null || deliveryService is not null)
            {
                result.Add(new MaxAvailabilities
                {
                    Time = time,
                    MaxDeliveryOrders = deliveryService.ToMaybe()
                        .Convert(x => x.MaxOrdersPerInterval)
                        .GetValueOr(0),
                    MaxTakeAwayOrders = takeAwayService.ToMaybe()
                        .Convert(x => x.MaxOrdersPerInterval)
                        .GetValueOr(0),
                });
            }

            time = time.AddMinutes(15);
        }

        return result.ToArray();
    }

    public static TakeOutTimeAvailability Merge(MaxAvailabilities[] availabilities, TakeOutOrdersByTimeDTO[] orders)
    {
        var disabledDeliveryTimes = new List<DateTime>();
        var disabledTakeAwayTimes = new List<DateTime>();

        foreach (var availability in availabilities)
        {
            var time = availability.Time;
            // Order times must match slot times exactly. SingleOrDefault throws if two count
            // records share one time.
            var order = orders.SingleOrDefault(x => Equals(x.Time, time));

            if (order is null)
            {
                order = new TakeOutOrdersByTimeDTO();
                order.DeliveryCount = 0;
                order.TakeAwayCount = 0;
                order.Time = time;
            }

            if (IsTimeDisabledForDelivery(availability, order))
            {
                disabledDeliveryTimes.Add(time);
            }

            if (IsTimeDisabledForTakeAway(availability, order))
            {
                disabledTakeAwayTimes.Add(time);
            }
        }

        return new TakeOutTimeAvailability
        {
            DisabledDeliveryTimes = disabledDeliveryTimes.ToArray(),
            DisabledTakeAwayTimes = disabledTakeAwayTimes.ToArray(),
        };
    }

    private static bool IsTimeDisabledForDelivery(MaxAvailabilities availability, TakeOutOrdersByTimeDTO order)
        => ExceedTakeOutCapacity(availability, order) || ExceedDeliveryCapacity(availability, order);

    private static bool IsTimeDisabledForTakeAway(MaxAvailabilities availability, TakeOutOrdersByTimeDTO order)
        => ExceedTakeOutCapacity(availability, order)
            || (ExceedDeliveryCapacity(availability, order) && ExceedTakeAwayCapacity(availability, order));

    private static bool ExceedTakeOutCapacity(MaxAvailabilities availability, TakeOutOrdersByTimeDTO order)
        => availability.MaxDeliveryOrders + availability.MaxTakeAwayOrders <=
            order.DeliveryCount + order.TakeAwayCount;

    private static bool ExceedDeliveryCapacity(MaxAvailabilities availability, TakeOutOrdersByTimeDTO order)
        => order.DeliveryCount >= availability.MaxDeliveryOrders;

    private static bool ExceedTakeAwayCapacity(MaxAvailabilities availability, TakeOutOrdersByTimeDTO order)
        => order.TakeAwayCount >= availability.MaxTakeAwayOrders;
}
