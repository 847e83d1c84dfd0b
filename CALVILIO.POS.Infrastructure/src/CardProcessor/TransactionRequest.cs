/*
 * Describes one card payment request. The amount and metadata are fixed at construction, and
 * callbacks are set through chained fluent methods that each replace one delegate and return the
 * same instance.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor;

using global::System;

using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

public class TransactionRequest
{
    public decimal Amount { get; }
    public TransactionMetadata Metadadata { get; }
    public Func<bool> IsCancelled { get; private set; }
    public Action<string> OnFailure { get; private set; }
    public Action<CardTransactionDTO> OnSuccess { get; private set; }
    public Func<Exception, bool> OnAskToRetry { get; private set; }
    public Action<string> Report { get; private set; }

    /// <summary>
    /// netAmount is stored unchanged as Amount.
    /// </summary>
    public TransactionRequest(decimal netAmount, TransactionMetadata metadata)
    {
        this.Amount = netAmount;
        this.Metadadata = metadata;

        // Cancellation, failure and success default to no-ops. OnAskToRetry and Report stay null
        // until AskToRetryWith and ReportWith are called, so invoking them unset throws
        // NullReferenceException.
        this.IsCancelled = () => false;
        this.OnFailure = _ => { };
        this.OnSuccess = _ => { };
    }

    /// <summary>
    /// Passing null to this or any later fluent method replaces the default with null.
    /// </summary>
    public TransactionRequest IsCancelledWhen(Func<bool> isCancelled)
    {
        this.IsCancelled = isCancelled;
        return this;
    }

    public TransactionRequest OnTransactionSuccess(Action<CardTransactionDTO> onSuccess)
    {
        this.OnSuccess = onSuccess;
        return this;
    }

    public TransactionRequest OnTransactionFailure(Action<string> onFailure)
    {
        this.OnFailure = onFailure;
        return this;
    }

    public TransactionRequest AskToRetryWith(Func<Exception, bool> onAskToRetry)
    {
        this.OnAskToRetry = onAskToRetry;
        return this;
    }

    public TransactionRequest ReportWith(Action<string> report)
    {
        this.Report = report;
        return this;
    }
}
