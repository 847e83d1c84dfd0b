/*
 * A day-close popup built by hand. The presenter attaches itself, and BindTo stores the machine's
 * totals and writes them into the label. The two buttons hand control back to the presenter, and
 * Print passes along the stored result.
 */
using System.Drawing;
using System.Windows.Forms;

using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI
{
	/// <summary>
	/// Shows the totals of the machine's day close; printing or closing is the presenter's.
	/// </summary>
	public class CloseDayFromCashControlView : PopupForm, ICloseDayFromCashControlView
	{
		/// <summary>
		/// This is null until AttachPresenter runs, so a click before that would throw.
		/// </summary>
		private ICloseDayFromCashControlPresenter presenter;
		/// <summary>
		/// It is kept from the last BindTo so that Print sends the same data that is on screen. It
		/// is null if BindTo was never called.
		/// </summary>
		private CashControlStatusResult result;
		private readonly Label lblResult;
		private readonly CALVILIO.UI.SkinnableControls.Button btnPrint;
		private readonly CALVILIO.UI.SkinnableControls.Button btnClose;

		public CloseDayFromCashControlView()
		{
			lblResult = new Label { Location = new Point(20, 84), Size = new Size(424, 150), Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold) };
			btnPrint = new CALVILIO.UI.SkinnableControls.Button { Location = new Point(108, 252), Size = new Size(116, 40), Style = ButtonStyle.Skeleton, Image = SkinManager.CurrentSkin.Icons.OK, TextImageRelation = TextImageRelation.ImageBeforeText };
			btnClose = new CALVILIO.UI.SkinnableControls.Button { Location = new Point(240, 252), Size = new Size(116, 40), Style = ButtonStyle.Skeleton, Image = SkinManager.CurrentSkin.Icons.Cancel, TextImageRelation = TextImageRelation.ImageBeforeText };
			// The handler reads result when the button is clicked, not when the handler is wired,
			// so it sees the latest BindTo.
			btnPrint.Click += (x, y) => presenter.PrintAndClose(result);
			btnClose.Click += (x, y) => presenter.Close();

			ClientSize = new Size(463, 301);
			BackColor = Color.FromArgb(247, 247, 247);
			TopMost = true;
			Controls.Add(lblResult);
			Controls.Add(btnPrint);
			Controls.Add(btnClose);

			Text = Localize.Text(Res.Web.CLOSE_DAY_BTN);
			Image = SkinManager.CurrentSkin.Icons.CloseDay;
			btnPrint.Text = Localize.Text(Res.Common.PRINT_BTN);
			btnClose.Text = Localize.Text(Res.Common.CLOSE_BTN);
		}

		public void AttachPresenter(ICloseDayFromCashControlPresenter presenter)
		{
			this.presenter = presenter;
		}

		public void BindTo(CashControlStatusResult data)
		{
			result = data;
			// The localized message is filled with four values in this order: remaining change,
			// coins, notes and total. The message's placeholders must follow the same order.
			lblResult.Text = Localize.Text(Res.Msg.MSG_CASH_CONTROL_CLOSE_DAY_RESULT, data.RemainingChange, data.CoinsValues, data.NotesValues, data.TotalValues);
		}
	}
}
