/*
 * Contract for a card transaction progress view that runs work via Start, reports progress,
 * exposes cancellation and asks whether failures should be retried.
 */
using CALVILIO.Windows.Forms;
using System;

namespace CALVILIO.POS.NativeBridge.Handlers.CardProcessor.UI
{
    public interface ICardTransactionProgressView : IView
    {
        string Title { set; }

        void Start(Action action);

        void Report(string message);

        bool IsCancelled { get; }

        bool AskToRetry(Exception ex);

        void ShowError(string errorMessage);
    }
}
