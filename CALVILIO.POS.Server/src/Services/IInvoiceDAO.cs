/*
 * Lists invoices in a date range, optionally limited to pos group ids, with isForTraining
 * defaulting to false. It also fetches line details for a set of invoice ids.
 */
namespace CALVILIO.POS.Server.Services
{
    using System;
    using System.Collections.Generic;
    using CALVILIO.POS.Bus.SystemManagement.DTOs;

    public interface IInvoiceDAO
    {
        IEnumerable<InvoiceInListDTO> FindByDateRange(DateTime from, DateTime to, bool isForTraining = false);
        IEnumerable<InvoiceInListDTO> FindByDateRange(DateTime from, DateTime to, int[] posGroupIds, bool isForTraining = false);
        IEnumerable<InvoiceLineDetailsDTO> FindLineDetailsByIds(int[] invoiceIds);
    }
}
