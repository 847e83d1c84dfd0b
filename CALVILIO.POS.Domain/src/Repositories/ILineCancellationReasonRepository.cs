/*
 * Extends the generic line cancellation reason repository with a lookup by reason text and a
 * String array of reasons ignored for the kitchen.
 */
using System;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface ILineCancellationReasonRepository 
        : IRepository<LineCancellationReason>
    {
        LineCancellationReason GetByText(String cancelReason);
        String[] GetIgnoredKitchenReasons();
    }
}   
