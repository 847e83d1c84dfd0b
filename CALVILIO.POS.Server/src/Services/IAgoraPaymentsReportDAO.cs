/*
 * Data access side of the Agora Payments report. It returns sales by day and transaction summaries
 * filtered by pos group ids and a cutoff time. It can also fetch one transaction summary by psp. A
 * document's ticket number, serie number and ticket id can be looked up either by psp or by ticket
 * global id.
 */
namespace CALVILIO.POS.Server.Services
{
    using System;
    using System.Collections.Generic;
    using CALVILIO.POS.Domain.Restaurant;

    public interface IAgoraPaymentsReportDAO
    {
        IEnumerable<AgoraPaymentsSalesByDay> GetSales(int[] posGroupIds, DateTime from, DateTime to, DateTime cutoffTime, bool amexIsExternal);
        IEnumerable<AgoraPaymentsTransactionSummaryFromAgora> GetTransactions(int[] posGroupIds, DateTime date, DateTime cutoffTime);

        /// <summary>
        /// Unlike the API's single-transaction lookup, this one takes no pos group ids, only the
        /// psp.
        /// </summary>
        AgoraPaymentsTransactionSummaryFromAgora GetTransaction(string psp);
        (string ticketNumber, int ticketSerieNumber, System.Guid ticketId) GetDocument(string psp);
        (string ticketNumber, int ticketSerieNumber, System.Guid ticketId) GetDocument(System.Guid ticketGlobalId);
    }
}
