/*
 * Tracks suspension of delivery, take-away and table orders. Delivery and take-away each have
 * their own suspend and resume methods, table orders are set per sale center from
 * TableOrderSaleCenterStatus arrays, and ResumeAll resumes all of them in one call.
 */
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Services;

public interface ISmartMenuOrderSuspendService
{
    bool IsDeliverySuspended();

    bool IsTakeAwaySuspended();

    bool IsTableOrderSuspendedFor(int saleCenterId);

    bool IsTableOrderSuspended();

    void SuspendDelivery();

    void SuspendTakeAway();

    void ResumeDelivery();

    void ResumeTakeAway();
    
    void SuspendOrResumeTableOrder(TableOrderSaleCenterStatus[] statuses);

    TableOrderSaleCenterStatus[] GetTableOrderStatus();

    void ResumeAll();
}
