/*
 * Checks that the close-day presenter completes when the cash machine closes the day. A stub
 * machine calls its success callback at once with a status result. The stub view's dialogs return
 * Cancel, and every message box returns OK or Yes. The assert is only that Run ends completed, so
 * the stubs' other members do nothing or return zero.
 */
using System;
using System.Windows.Forms;
using CALVILIO.POS.Infrastructure.Security.Impl;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services.Impl;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI;
using CALVILIO.Windows.Forms;
using log4net;
using Xunit;

namespace CALVILIO.POS.NativeBridge.Tests
{
    public class CloseDayPresenterTests
    {
        [Fact]
        public void A_day_closed_by_the_machine_completes_the_presenter()
        {
            var messages = new Answers();
            // The same Answers object is both the service's message box and the presenter's, so
            // every prompt from either side is answered the same way.
            var presenter = new CloseDayCashFromControlPresenter(
                new CashControlService(new ClosingMachine(), messages, LogManager.GetLogger(typeof(CloseDayPresenterTests)), new CashControlActionRegistry()),
                new ResultView(), new CashControlActionRegistry())
            {
                MessageBox = messages,
                SessionStore = new SessionStore()
            };

            var result = presenter.Run(new CloseDayFromCashControlContext(true));

            Assert.True(result.IsCompleted);
        }

        private class ClosingMachine : ICashControl
        {
            /// <summary>
            /// onSuccess is called on the calling thread before CloseDay returns, with the three
            /// amounts of a status result.
            /// </summary>
            public void CloseDay(Action<CashControlStatusResult> onSuccess) => onSuccess(new CashControlStatusResult(40m, 12.40m, 150m));
            public void Connect() { }
            public void Disconnect() { }
            public void Collect(decimal quantity, Action<CashControlResult> onSuccess) { }
            public void Refund(decimal quantity, Action<CashControlResult> onSuccess) { }
            public void ShowStatus() { }
            public decimal GetTotalAmount() => 0m;
            public void AddChange() { }
            public void GiveChange() { }
            public void ShowAdvancedOptions() { }
            public void Reset() { }
        }

        private class ResultView : ICloseDayFromCashControlView
        {
            public IntPtr Handle => IntPtr.Zero;
            public DialogResult DialogResult { get; set; }
            /// <summary>
            /// The test passes with both overloads returning Cancel, so a cancelled dialog does not
            /// keep the run from completing here.
            /// </summary>
            public DialogResult ShowDialog(IWin32Window owner) => DialogResult.Cancel;
            public DialogResult ShowDialog() => DialogResult.Cancel;
            public void AttachPresenter(ICloseDayFromCashControlPresenter presenter) { }
            public void BindTo(CashControlStatusResult data) { }
            public void Dispose() { }
        }

        private class Answers : IMessageBoxProvider
        {
            /// <summary>
            /// Every question, with or without an owner view, gets the positive answer, so any
            /// confirmation asked during the run goes ahead.
            /// </summary>
            public DialogResult Show(IView owner, string text, string caption, MessageBoxIcon icon) => DialogResult.OK;
            public DialogResult ShowYesNo(IView owner, string text, string caption, MessageBoxIcon icon) => DialogResult.Yes;
            public DialogResult ShowOKCancel(IView owner, string text, string caption, MessageBoxIcon icon) => DialogResult.OK;
            public DialogResult Show(string text, string caption, MessageBoxIcon icon) => DialogResult.OK;
            public DialogResult ShowYesNo(string text, string caption, MessageBoxIcon icon) => DialogResult.Yes;
            public DialogResult ShowOKCancel(string text, string caption, MessageBoxIcon icon) => DialogResult.OK;
        }
    }
}
