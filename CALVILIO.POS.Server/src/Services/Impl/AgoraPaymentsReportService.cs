/*
 * Compares Ágora's own records against Adyen data for the selected POS groups and returns day
 * totals, a transaction list and the details of a single transaction. Each query fetches both
 * sources and pairs them through a full outer join. When one side is missing, a field takes its
 * value from the other side or falls back to zero or an "unknown" text, and the Error field says
 * which side lacks the item. Every failure is logged and rethrown unchanged.
 */
using CALVILIO.POS.Bus.Reporting;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.System;
using log4net;

namespace CALVILIO.POS.Server.Services.Impl;

public class AgoraPaymentsReportService(ILog log, IAgoraPaymentsReportDAO reportDAO, IAgoraPaymentsReportAPI reportAPI, IAuditEventDAO auditEventDAO) : IAgoraPaymentsReportService
{
    #region Methods

    public AgoraPaymentsSalesByDayDTO[] GetSalesByDay(PosGroupInListDTO[] posGroups, DateTime from, DateTime to, DateTime cutoffTime, bool amexIsExternal)
    {
        try
        {
            var posGroupIds = posGroups.Select(x => x.Id).ToArray();
            var agoraForTest = reportAPI.GetSales(posGroupIds, from, to, cutoffTime, amexIsExternal);
            var agora = reportDAO.GetSales(posGroupIds, from, to, cutoffTime, amexIsExternal);
            // Days are matched on Day; either side of a pair may be null, so each total defaults
            // to zero and Day comes from whichever side is present.
            return agoraForTest.FullOuterJoin(
                agora,
                adyen => adyen.Day,
                agoraForTest => agoraForTest.Day,
                (adyen, agora) => new AgoraPaymentsSalesByDayDTO()
                {
                    Day = adyen?.Day ?? agora.Day,
                    AgoraTotal = agora?.Total ?? decimal.Zero,
                    AgoraInternal = agora?.Internal ?? decimal.Zero,
                    AgoraExternal = agora?.External ?? decimal.Zero,
                    Tips = agora?.Tips ?? decimal.Zero,
                    AdyenTotal = adyen?.Total ?? decimal.Zero,
                    AdyenInternal = adyen?.Internal ?? decimal.Zero,
                    AdyenExternal = adyen?.External ?? decimal.Zero
                })
            .OrderBy(x => x.Day)
            .ToArray();
        }
        catch (Exception ex)
        {
            log.Error("No ha sido posible generar el informe de Ágora Payments", ex);
            throw;
        }
    }

    public AgoraPaymentsTransactionSummaryDTO[] GetTransactions(PosGroupInListDTO[] posGroups, DateTime date, DateTime cutoffTime, bool amexIsExternal)
    {
        try
        {
            var posGroupIds = posGroups.Select(x => x.Id).ToArray();
            var paymentsPlatform = reportAPI.GetTransactions(posGroupIds, date, cutoffTime);
            var agoraPaymentsTransactions = reportDAO.GetTransactions(posGroupIds, date, cutoffTime);
            // Transactions are matched by the Adyen PSP reference against Ágora's PSP, and the
            // result is ordered by the chosen date.
            return paymentsPlatform.FullOuterJoin(
                agoraPaymentsTransactions,
                adyen => adyen.PSPReference,
                agora => agora.PSP,
                (adyen, agora) => new AgoraPaymentsTransactionSummaryDTO()
                {
                    Date = GetDate(adyen, agora),
                    Amount = GetAmount(adyen, agora),
                    Error = GetError(agora, adyen),
                    PSP = agora?.PSP ?? adyen.PSPReference,
                    Status = adyen?.Status ?? Localize.Text(Res.Msg.MSG_UNKNOWN)
                })
            .OrderBy(x => x.Date)
            .ToArray();
        }
        catch (Exception ex)
        {
            log.Error("No ha sido posible generar el informe de Ágora Payments", ex);
            throw;
        }
    }

    /// <summary>
    /// Prefers Ágora's recorded date; otherwise it converts Adyen's first update to local time, so
    /// the caller must ensure at least one argument is non-null.
    /// </summary>
    private static DateTime GetDate(AgoraPaymentsTransactionFromAdyen adyen, AgoraPaymentsTransactionSummaryFromAgora agora)
    {
        return agora?.Date ?? adyen.FirstUpdate.ToLocalTime();
    }

    /// <summary>
    /// A transaction missing from Ágora is reported as NotFoundInAgora even if Adyen is also null.
    /// </summary>
    private static AgoraPaymentsTransactionError GetError(AgoraPaymentsTransactionSummaryFromAgora fromAgora, AgoraPaymentsTransactionFromAdyen fromAdyen)
    {
        if (fromAgora is null) return AgoraPaymentsTransactionError.NotFoundInAgora;
        if (fromAdyen is null) return AgoraPaymentsTransactionError.NotFoundInAdyen;
        return AgoraPaymentsTransactionError.None;
    }

    public AgoraPaymentsTransactionDetailsDTO GetTransaction(PosGroupInListDTO[] posGroups, string psp)
    {
        try
        {
            var posGroupIds = posGroups.Select(x => x.Id).ToArray();
            var paymentsPlatform = reportAPI.GetTransaction(posGroupIds, psp);
            var agoraPaymentsTransaction = reportDAO.GetTransaction(psp);
            if (paymentsPlatform is null && agoraPaymentsTransaction is null)
            {
                throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_CANNOT_FIND_TRANSACTION));
            }

            var date = GetDate(paymentsPlatform, agoraPaymentsTransaction);
            // Audit events whose action text matches the PSP within one hour either side of the
            // transaction date are used to locate the ticket.
            var auditEvents = auditEventDAO.FindByActionText(psp, date.AddHours(-1), date.AddHours(1));
            var (serie, number, globalId) = GetDocument(psp, agoraPaymentsTransaction, auditEvents);
            return new AgoraPaymentsTransactionDetailsDTO
            {
                Date = date,
                Amount = GetAmount(paymentsPlatform, agoraPaymentsTransaction),
                Error = GetError(agoraPaymentsTransaction, paymentsPlatform),
                PSP = agoraPaymentsTransaction?.PSP ?? paymentsPlatform.PSPReference,
                Status = paymentsPlatform?.Status ?? Localize.Text(Res.Msg.MSG_UNKNOWN),
                OriginalPSP = paymentsPlatform?.OriginalPSPReference ?? string.Empty,
                CardType = paymentsPlatform?.PaymentMethod ?? Localize.Text(Res.Msg.MSG_UNKNOWN),
                AuditEvents = auditEvents,
                DocumentSerie = serie,
                DocumentNumber = number,
                TicketGlobalId = globalId.ToString(),
            };
        }
        catch (Exception ex)
        {
            log.Error("No ha sido posible generar el informe de Ágora Payments", ex);
            throw;
        }
    }

    /// <summary>
    /// Adyen's final amount takes precedence over the amount Ágora recorded.
    /// </summary>
    private static decimal GetAmount(AgoraPaymentsTransactionFromAdyen adyen, AgoraPaymentsTransactionSummaryFromAgora agora)
    {
        return adyen?.FinalAmount ?? agora.Amount;
    }

    /// <summary>
    /// Looks up the document through Ágora by PSP when Ágora has the transaction. Otherwise it uses
    /// the first audit event that carries a ticket global id. If neither exists, it returns an
    /// empty serie, number 0 and Guid.Empty, so TicketGlobalId then holds the empty GUID's text.
    /// </summary>
    private (string Serie, int Number, Guid Id) GetDocument(string psp, AgoraPaymentsTransactionSummaryFromAgora agora, AuditEventDTO[] auditEvents)
    {
        if (agora is not null)
        {
            return reportDAO.GetDocument(psp);
        }

        if (auditEvents.Any())
        {
            var ticketId = auditEvents.Where(x => x.TicketGlobalId.HasValue).Select(x => x.TicketGlobalId).FirstOrDefault();
            if (ticketId.HasValue)
            {
                return reportDAO.GetDocument(ticketId.Value);
            }
        }

        return (string.Empty, 0, Guid.Empty);
    }
    #endregion
}
