using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.POS.Common.Localization;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI
{
    /// <summary>
    /// Modal progress window: Show runs the action on a worker thread while the window is up and
    /// closes it when the action ends; an exception of the action is thrown again from Show. The
    /// texts may be set from the action's thread.
    /// </summary>
    public class ProgressView : Form, IProgressView
    {
        private readonly Label lblMessage = new Label { Location = new Point(12, 12), Size = new Size(376, 36) };
        private readonly Label lblDynamicMessage = new Label { Location = new Point(12, 52), Size = new Size(376, 36) };
        private readonly ProgressBar progressBar = new ProgressBar { Location = new Point(12, 92), Size = new Size(376, 20), Style = ProgressBarStyle.Marquee };
        private readonly System.Windows.Forms.Button btnCancel = new System.Windows.Forms.Button { Location = new Point(313, 122), Size = new Size(75, 23) };
        private Action<IProgressView> action;
        private Exception error;
        private volatile bool cancelProcess;

        public ProgressView()
        {
            ClientSize = new Size(400, 157);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Icon = SkinManager.CurrentSkin.Icons.ApplicationIcon;
            Controls.AddRange(new Control[] { lblMessage, lblDynamicMessage, progressBar, btnCancel });
            btnCancel.Click += (s, e) => { cancelProcess = true; btnCancel.Enabled = false; };
            Shown += (s, e) => new Thread(RunAction) { IsBackground = true, Name = "ProgressView" }.Start();
        }

        public void Show(string title, string message, Action<IProgressView> action)
        {
            this.action = action;
            error = null;
            cancelProcess = false;
            btnCancel.Text = Localize.Text(Res.Common.CANCEL_BTN);
            btnCancel.Enabled = true;
            Title = title;
            Message = message;
            DynamicMessage = string.Empty;
            this.ShowOwnedDialog();
            if (error != null)
                throw new ApplicationException(error.Message, error);
        }

        public void ShowMessageBox(string message, string caption, MessageBoxIcon icon)
        {
            OnUIThread(() => MessageBox.Show(this, message, caption, MessageBoxButtons.OK, icon));
        }

        public string Title
        {
            get { return Text; }
            set { OnUIThread(() => Text = value); }
        }

        public string Message
        {
            get { return lblMessage.Text; }
            set { OnUIThread(() => lblMessage.Text = value); }
        }

        public string DynamicMessage
        {
            get { return lblDynamicMessage.Text; }
            set { OnUIThread(() => lblDynamicMessage.Text = value); }
        }

        public bool CancelProcess
        {
            get { return cancelProcess; }
        }

        private void RunAction()
        {
            try
            {
                action(this);
            }
            catch (Exception ex)
            {
                error = ex;
            }
            finally
            {
                OnUIThread(() => DialogResult = DialogResult.OK);
            }
        }

        private void OnUIThread(Action update)
        {
            if (InvokeRequired)
                Invoke(update);
            else
                update();
        }
    }
}
