/*
 * Declares add, delete and several lookups for delivery notes: by id, by an array of ids, by
 * ticket, by serie and number, and by business day.
 */
using System;
using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IDeliveryNoteRepository
    {
        void Add(DeliveryNote deliveryNote);
        void Delete(DeliveryNote note);
        DeliveryNote FindById(int id);
        DeliveryNote[] FindByIds(int[] deliveryNoteIds);
        DeliveryNote FindByTicketId(Int32 ticketId);
        DeliveryNote FindBySerialNumber(String serie, Int32 number);

        /// <summary>
        /// Only businessDay is required: workplaceIds defaults to null and includeProcessed to
        /// false.
        /// </summary>
        DeliveryNote[] FindByBusinessDay(DateTime businessDay,
                                 Int32[] workplaceIds = null,
                                 Boolean includeProcessed = false);
    }
}
