/*
 * Queries delivery notes. Pending ones are found by free text or by id, each with a training flag.
 * Notes can also be listed in a date range limited to pos group ids, and line details fetched for
 * a set of note ids.
 */
namespace CALVILIO.POS.Server.Services
{
    using System;
    using System.Collections.Generic;
    using CALVILIO.POS.Bus.SystemManagement.DTOs;

    public interface IDeliveryNoteDAO
    {
        IEnumerable<DeliveryNoteDTO> FindPendingByText(String criteria, bool isForTraining);

        DeliveryNoteDTO FindPendingById(int deliveryNoteId, bool isForTraining);

        IEnumerable<DeliveryNoteInListDTO> FindByDateRange(DateTime from, DateTime to, int[] posGroupIds);

        IEnumerable<DeliveryNoteLineDetailsDTO> FindLineDetailsByIds(int[] deliveryNoteIds);
    }
}
