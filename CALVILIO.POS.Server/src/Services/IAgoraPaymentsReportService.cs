/*
 * Service-level Agora Payments report that returns DTO arrays. It takes PosGroupInListDTO arrays
 * where the API and DAO take int ids, and its transaction list also takes amexIsExternal.
 */
using System;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Services
{
    public interface IAgoraPaymentsReportService
    {
        AgoraPaymentsSalesByDayDTO[] GetSalesByDay(PosGroupInListDTO[] posGroups, DateTime from, DateTime to, DateTime cutoffTime, bool amexIsExternal);
        AgoraPaymentsTransactionSummaryDTO[] GetTransactions(PosGroupInListDTO[] posGroups, DateTime date, DateTime cutoffTime, bool amexIsExternal);
        AgoraPaymentsTransactionDetailsDTO GetTransaction(PosGroupInListDTO[] posGroups, string psp);
    }
}
