/*
 * Reads Agora Payments figures by pos group ids: sales by day over a date range, transactions for
 * one date, and a single transaction found by its psp. The latter two return records from Adyen,
 * and every call except the single lookup takes a cutoff time.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Services
{
    public interface IAgoraPaymentsReportAPI
    {
        IEnumerable<AgoraPaymentsSalesByDay> GetSales(int[] posGroupIds, DateTime from, DateTime to, DateTime cutoffTime, bool amexIsExternal);
        IEnumerable<AgoraPaymentsTransactionFromAdyen> GetTransactions(int[] posGroupIds, DateTime date, DateTime cutoffTime);
        AgoraPaymentsTransactionFromAdyen GetTransaction(int[] posGroupIds, string psp);
    }
}
