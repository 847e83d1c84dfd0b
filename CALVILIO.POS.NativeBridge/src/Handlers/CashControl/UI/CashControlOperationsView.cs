/*
 * Popup dialog for the cash-control operations, built by InitializeComponent and wired by
 * ConfigureView. The presenter attaches itself and shows the dialog through the IView members.
 * BindTo hides the buttons the context does not allow, and each remaining click calls one
 * presenter method. The presenter calls SetVisible to hide the dialog while the cash device works
 * and to show it again afterwards.
 */
using System.ComponentModel;
using System.Windows.Forms;

using CALVILIO.POS.Common.Localization;
using CALVILIO.UI.SkinnableControls;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI
{
	/// <summary>
	/// Menu popup for cash-control operations. Each button only forwards to the presenter, and
	/// BindTo decides which buttons are shown.
	/// </summary>
	public class CashControlOperationsView : PopupForm, ICashControlOperationsView
	{
		private ICashControlOperationsPresenter presenter;
		private IContainer components;
		private CALVILIO.UI.SkinnableControls.Button btnBack;
		private CALVILIO.UI.SkinnableControls.Button btnShowStatus;
		private CALVILIO.UI.SkinnableControls.Panel panel1;
		private CALVILIO.UI.SkinnableControls.Button btnGiveChange;
		private CALVILIO.UI.SkinnableControls.Button btnAdvancedOptions;
		private CALVILIO.UI.SkinnableControls.Button btnReset;

		public CashControlOperationsView()
		{
			// InitializeComponent must run first, because ConfigureView hooks events on the
			// buttons it creates and sets their images, and those buttons are null before it runs.
			InitializeComponent();
			ConfigureView();
		}
		/// <summary>
		/// These explicit IView members hand DialogResult and ShowDialog to the base form, so the
		/// presenter drives this dialog through the interface.
		/// </summary>
		DialogResult IView.DialogResult { get => base.DialogResult; set => base.DialogResult = value; }
		DialogResult IView.ShowDialog(IWin32Window owner)
		{
			return base.ShowDialog(owner);
		}

		DialogResult IView.ShowDialog()
		{
			return base.ShowDialog();
		}

		/// <summary>
		/// Call this before the form can be clicked. The click handlers use the presenter without a
		/// null check.
		/// </summary>
		public void AttachPresenter(ICashControlOperationsPresenter presenter)
		{
			this.presenter = presenter;
		}

		private void ConfigureView()
		{
			// Localizing on Load replaces the designer's placeholder texts. Button images come
			// from the skin active at construction.
			Configure.TheScreen()
				.And.On(this).Load
					.Do(LocalizeView)
				.And.On(this.btnBack).Click
					.Do(Cancel)
				.And.On(this.btnShowStatus).Click
					.Do(ShowStatus)
				.And.On(this.btnReset).Click
					.Do(ResetDevice)
				.And.On(this.btnGiveChange).Click
					.Do(GiveChange)
				.And.On(this.btnAdvancedOptions).Click
					.Do(ShowAdvancedOptions)
				.And.The(this.btnAdvancedOptions).HasImage(SkinManager.CurrentSkin.Icons.Others)
				.And.The(this.btnReset).HasImage(SkinManager.CurrentSkin.Icons.Reset)
				.And.The(this.btnShowStatus).HasImage(SkinManager.CurrentSkin.Icons.OpenCashDrawer)
				.And.The(this.btnGiveChange).HasImage(SkinManager.CurrentSkin.Icons.AddChangeFromCashControl)
				.And.The(this.btnBack).HasImage(SkinManager.CurrentSkin.Icons.Back)
				.And.The(this).HasIcon(SkinManager.CurrentSkin.Icons.PosIcon);

			this.Image = SkinManager.CurrentSkin.Icons.CashControlStatus;
		}

		private void ResetDevice()
		{
			presenter.Reset();
		}

		private void ShowAdvancedOptions()
		{
			this.presenter.ShowAdvancedOptions();
		}

		private void LocalizeView()
		{
			this.Text = Localize.Text(Res.Web.CASH_CONTROL_OPERATIONS);
			this.btnGiveChange.Text = Localize.Text(Res.Web.CASH_CONTROL_OPERATIONS_GIVE_CHANGE);
			this.btnReset.Text = Localize.Text(Res.Web.CASH_CONTROL_OPERATIONS_RESET);
			this.btnShowStatus.Text = Localize.Text(Res.Web.CASH_CONTROL_OPERATIONS_SHOW_STATUS_BTN);
			this.btnAdvancedOptions.Text = Localize.Text(Res.Web.CASH_CONTROL_OPERATIONS_ADVANCED_OPTIONS);
		}

		/// <summary>
		/// The give-change button maps to the presenter's AddChange, which reads the amount before
		/// and after like the other tracked operations.
		/// </summary>
		private void GiveChange()
		{
			this.presenter.AddChange();
		}

		/// <summary>
		/// Back closes the dialog with Cancel through the presenter rather than closing the form
		/// here.
		/// </summary>
		private void Cancel()
		{
			this.presenter.Back();
		}

		private void ShowStatus()
		{
			this.presenter.ShowStatus();
		}

		public void SetVisible(bool value)
		{
			this.Visible = value;
			// Pumps pending messages so the show or hide is painted before the caller goes on.
			Application.DoEvents();
		}

		/// <summary>
		/// Hides the operations the context does not allow. btnBack is never hidden here, so the
		/// user can always leave.
		/// </summary>
		public void BindTo(CashControlOperationsContext context)
		{
			// Each flag sets visibility both ways, so binding again with a different context can
			// show buttons that were hidden before.
			this.btnAdvancedOptions.Visible = context.CanShowAdvancedOptions;
			this.btnGiveChange.Visible = context.CanAddChange;
			this.btnReset.Visible = context.CanReset;
			this.btnShowStatus.Visible = context.CanShowStatus;
		}

		/// <summary>
		/// components is disposed only when it exists. InitializeComponent never creates it, so
		/// here only the base form's disposal runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: btnBack sits below the panel at the bottom right, and the panel holds
		/// the four operation buttons, three on the top row and Reset beneath the middle one. On
		/// Load, LocalizeView replaces the title and the panel buttons' texts.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnBack = new CALVILIO.UI.SkinnableControls.Button();
			this.btnShowStatus = new CALVILIO.UI.SkinnableControls.Button();
			this.panel1 = new CALVILIO.UI.SkinnableControls.Panel();
			this.btnReset = new CALVILIO.UI.SkinnableControls.Button();
			this.btnAdvancedOptions = new CALVILIO.UI.SkinnableControls.Button();
			this.btnGiveChange = new CALVILIO.UI.SkinnableControls.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnBack
			// 
			this.btnBack.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.btnBack.AutoEllipsis = true;
			this.btnBack.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnBack.FlatAppearance.BorderSize = 0;
			this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.btnBack.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.btnBack.Image = null;
			this.btnBack.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnBack.KeepOriginalImageSize = false;
			this.btnBack.Location = new System.Drawing.Point(320, 224);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new System.Drawing.Size(116, 40);
			this.btnBack.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Tertiary;
			this.btnBack.TabIndex = 2;
			this.btnBack.Text = "Volver";
			this.btnBack.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnBack.UseVisualStyleBackColor = true;
			// 
			// btnShowStatus
			// 
			this.btnShowStatus.AutoEllipsis = true;
			this.btnShowStatus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnShowStatus.FlatAppearance.BorderSize = 0;
			this.btnShowStatus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnShowStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.btnShowStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.btnShowStatus.Image = null;
			this.btnShowStatus.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnShowStatus.KeepOriginalImageSize = false;
			this.btnShowStatus.Location = new System.Drawing.Point(12, 16);
			this.btnShowStatus.Name = "btnShowStatus";
			this.btnShowStatus.Size = new System.Drawing.Size(116, 40);
			this.btnShowStatus.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Tertiary;
			this.btnShowStatus.TabIndex = 18;
			this.btnShowStatus.Text = "Mostrar Estado";
			this.btnShowStatus.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnShowStatus.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.panel1.Controls.Add(this.btnReset);
			this.panel1.Controls.Add(this.btnAdvancedOptions);
			this.panel1.Controls.Add(this.btnGiveChange);
			this.panel1.Controls.Add(this.btnShowStatus);
			this.panel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.panel1.Location = new System.Drawing.Point(12, 88);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(428, 126);
			this.panel1.TabIndex = 0;
			// 
			// btnReset
			// 
			this.btnReset.AutoEllipsis = true;
			this.btnReset.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnReset.FlatAppearance.BorderSize = 0;
			this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.btnReset.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.btnReset.Image = null;
			this.btnReset.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnReset.KeepOriginalImageSize = false;
			this.btnReset.Location = new System.Drawing.Point(156, 72);
			this.btnReset.Name = "btnReset";
			this.btnReset.Size = new System.Drawing.Size(116, 40);
			this.btnReset.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Tertiary;
			this.btnReset.TabIndex = 21;
			this.btnReset.Text = "Reiniciar";
			this.btnReset.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnReset.UseVisualStyleBackColor = true;
			// 
			// btnAdvancedOptions
			// 
			this.btnAdvancedOptions.AutoEllipsis = true;
			this.btnAdvancedOptions.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnAdvancedOptions.FlatAppearance.BorderSize = 0;
			this.btnAdvancedOptions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAdvancedOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.btnAdvancedOptions.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.btnAdvancedOptions.Image = null;
			this.btnAdvancedOptions.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnAdvancedOptions.KeepOriginalImageSize = false;
			this.btnAdvancedOptions.Location = new System.Drawing.Point(156, 16);
			this.btnAdvancedOptions.Name = "btnAdvancedOptions";
			this.btnAdvancedOptions.Size = new System.Drawing.Size(116, 40);
			this.btnAdvancedOptions.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Tertiary;
			this.btnAdvancedOptions.TabIndex = 20;
			this.btnAdvancedOptions.Text = "Opciones Avanzadas";
			this.btnAdvancedOptions.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnAdvancedOptions.UseVisualStyleBackColor = true;
			// 
			// btnGiveChange
			// 
			this.btnGiveChange.AutoEllipsis = true;
			this.btnGiveChange.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnGiveChange.FlatAppearance.BorderSize = 0;
			this.btnGiveChange.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnGiveChange.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.btnGiveChange.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.btnGiveChange.Image = null;
			this.btnGiveChange.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnGiveChange.KeepOriginalImageSize = false;
			this.btnGiveChange.Location = new System.Drawing.Point(300, 16);
			this.btnGiveChange.Name = "btnGiveChange";
			this.btnGiveChange.Size = new System.Drawing.Size(116, 40);
			this.btnGiveChange.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Tertiary;
			this.btnGiveChange.TabIndex = 19;
			this.btnGiveChange.Text = "Introducir Cambio";
			this.btnGiveChange.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnGiveChange.UseVisualStyleBackColor = true;
			// 
			// CashControlOperationsView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
			this.ClientSize = new System.Drawing.Size(452, 274);
			this.Controls.Add(this.btnBack);
			this.Controls.Add(this.panel1);
			this.Name = "CashControlOperationsView";
			this.ShowInTaskbar = false;
			this.Text = "Opciones control de efectivo";
			this.TopMost = true;
			this.TransparencyKey = System.Drawing.Color.FromArgb(((int)(((byte)(151)))), ((int)(((byte)(200)))), ((int)(((byte)(193)))));
			this.Controls.SetChildIndex(this.panel1, 0);
			this.Controls.SetChildIndex(this.btnBack, 0);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
