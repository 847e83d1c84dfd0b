using System;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.Views
{
    public class AdvancedOptionsView : CashInfinityView
    {
        private System.ComponentModel.IContainer components = null;
        private CALVILIO.UI.SkinnableControls.Button btnClose;
        private CALVILIO.UI.SkinnableControls.Button btnOpenCoinsDevice;
        private CALVILIO.UI.SkinnableControls.Button btnConfiguration;
        private CALVILIO.UI.SkinnableControls.Panel panel1;
        private CALVILIO.UI.SkinnableControls.Button btnOpenBillDevice;
        private CALVILIO.UI.SkinnableControls.Button btnCollectAll;
        private CALVILIO.UI.SkinnableControls.Button btnClearCoinsDevice;

        public AdvancedOptionsView()
        {
            InitializeComponent();
            this.Text = Localize.Text(Res.Web.CASHINFINITY_ADVANCED_OPTIONS_VIEW);

            this.btnOpenCoinsDevice.Text = Localize.Text(Res.Web.CASHINFINITY_ADVANCED_OPTIONS_VIEW_OPEN_COINS_DEVICE_BTN);
            this.btnOpenBillDevice.Text = Localize.Text(Res.Web.CASHINFINITY_ADVANCED_OPTIONS_VIEW_OPEN_BILL_DEVICE_BTN);
            this.btnConfiguration.Text = Localize.Text(Res.Web.CASHINFINITY_ADVANCED_OPTIONS_VIEW_OPEN_CONFIGURATION_BTN);
            this.btnCollectAll.Text = Localize.Text(Res.Web.CASHINFINITY_ADVANCED_OPTIONS_VIEW_COLLECT_ALL_BTN);
            this.btnClearCoinsDevice.Text = Localize.Text(Res.Web.CASHINFINITY_ADVANCED_OPTIONS_CLEAR_COIN_DEVICE);
            this.Image = CALVILIO.UI.SkinnableControls.SkinManager.CurrentSkin.Icons.CashInfinity;
            this.btnClose.Text = Localize.Text(Res.Common.BACK_BTN);
            this.btnClose.Image = CALVILIO.UI.SkinnableControls.SkinManager.CurrentSkin.Icons.Back;
            this.btnOpenCoinsDevice.Image = CALVILIO.UI.SkinnableControls.SkinManager.CurrentSkin.Icons.OpenCoinsDevice;
            this.btnOpenBillDevice.Image = CALVILIO.UI.SkinnableControls.SkinManager.CurrentSkin.Icons.OpenBillsDevice;
            this.btnCollectAll.Image = CALVILIO.UI.SkinnableControls.SkinManager.CurrentSkin.Icons.CollectAll;
            this.btnConfiguration.Image = CALVILIO.UI.SkinnableControls.SkinManager.CurrentSkin.Icons.Others;
            this.btnClearCoinsDevice.Image = CALVILIO.UI.SkinnableControls.SkinManager.CurrentSkin.Icons.ClearCoinsDevice;
        }
        
        public AdvancedOptionsView(API.MachineType type)
            : this()
        {
            this.machineType = type;
            this.btnOpenCoinsDevice.Enabled = type == API.MachineType.CI10;
            this.btnClearCoinsDevice.Enabled = type == API.MachineType.CI5;
            this.btnOpenBillDevice.Enabled = true;
        }

        public event Action OnOpenCoinsDevice = delegate { };
        public event Action OnOpenConfiguration = delegate { };
        public event Action OnOpenBillsDevice = delegate { };
        public event Action OnClearCoinsDevice = delegate { };
        public event Action OnCollectAll = delegate { };
        public event Action OnCancel = delegate { };
        private readonly API.MachineType machineType;

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.OnCancel();
        }

        private void btnOpenCoinsCashdrawer_Click(object sender, EventArgs e)
        {
            this.DisableButtons();
            this.InTryCatch(this.OnOpenCoinsDevice);
            this.EnableButtons();
        }

        private void btnOpenBillCashdrawer_Click(object sender, EventArgs e)
        {
            this.DisableButtons();
            this.InTryCatch(this.OnOpenBillsDevice);
            this.EnableButtons();
        }

        private void btnConfiguration_Click(object sender, EventArgs e)
        {
            this.DisableButtons();
            this.InTryCatch(this.OnOpenConfiguration);
            this.EnableButtons();
        }

        private void btnCollectAll_Click(object sender, EventArgs e)
        {
            this.DisableButtons();
            this.InTryCatch(this.OnCollectAll);
            this.EnableButtons();
        }

        private void DisableButtons()
        {
            this.btnConfiguration.Enabled = this.btnClearCoinsDevice.Enabled = this.btnCollectAll.Enabled = this.btnOpenCoinsDevice.Enabled = this.btnOpenBillDevice.Enabled = false;
        }

        private void EnableButtons()
        {
            this.btnCollectAll.Enabled = this.btnConfiguration.Enabled = this.btnOpenBillDevice.Enabled = true;
            this.btnOpenCoinsDevice.Enabled = this.machineType == API.MachineType.CI10;
            this.btnClearCoinsDevice.Enabled = this.machineType == API.MachineType.CI5;
        }

        private void btnClearCoinDevice_Click(object sender, EventArgs e)
        {
            this.DisableButtons();
            this.InTryCatch(this.OnClearCoinsDevice);
            this.EnableButtons();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnClose = new CALVILIO.UI.SkinnableControls.Button();
            this.btnOpenCoinsDevice = new CALVILIO.UI.SkinnableControls.Button();
            this.btnConfiguration = new CALVILIO.UI.SkinnableControls.Button();
            this.panel1 = new CALVILIO.UI.SkinnableControls.Panel();
            this.btnClearCoinsDevice = new CALVILIO.UI.SkinnableControls.Button();
            this.btnCollectAll = new CALVILIO.UI.SkinnableControls.Button();
            this.btnOpenBillDevice = new CALVILIO.UI.SkinnableControls.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.AutoEllipsis = true;
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.ForeColor = System.Drawing.Color.Black;
            this.btnClose.Image = null;
            this.btnClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClose.KeepOriginalImageSize = false;
            this.btnClose.Location = new System.Drawing.Point(364, 220);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(116, 40);
            this.btnClose.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Neutral;
            this.btnClose.TabIndex = 18;
            this.btnClose.Text = "Cerrar";
            this.btnClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOpenCoinsDevice
            // 
            this.btnOpenCoinsDevice.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnOpenCoinsDevice.AutoEllipsis = true;
            this.btnOpenCoinsDevice.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnOpenCoinsDevice.FlatAppearance.BorderSize = 0;
            this.btnOpenCoinsDevice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOpenCoinsDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOpenCoinsDevice.ForeColor = System.Drawing.Color.Black;
            this.btnOpenCoinsDevice.Image = null;
            this.btnOpenCoinsDevice.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnOpenCoinsDevice.KeepOriginalImageSize = false;
            this.btnOpenCoinsDevice.Location = new System.Drawing.Point(14, 24);
            this.btnOpenCoinsDevice.Name = "btnOpenCoinsDevice";
            this.btnOpenCoinsDevice.Size = new System.Drawing.Size(76, 70);
            this.btnOpenCoinsDevice.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Default;
            this.btnOpenCoinsDevice.TabIndex = 19;
            this.btnOpenCoinsDevice.Text = "Abrir Cajón Monedas";
            this.btnOpenCoinsDevice.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnOpenCoinsDevice.UseVisualStyleBackColor = true;
            this.btnOpenCoinsDevice.Click += new System.EventHandler(this.btnOpenCoinsCashdrawer_Click);
            // 
            // btnConfiguration
            // 
            this.btnConfiguration.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnConfiguration.AutoEllipsis = true;
            this.btnConfiguration.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnConfiguration.FlatAppearance.BorderSize = 0;
            this.btnConfiguration.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConfiguration.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConfiguration.ForeColor = System.Drawing.Color.Black;
            this.btnConfiguration.Image = null;
            this.btnConfiguration.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnConfiguration.KeepOriginalImageSize = false;
            this.btnConfiguration.Location = new System.Drawing.Point(376, 24);
            this.btnConfiguration.Name = "btnConfiguration";
            this.btnConfiguration.Size = new System.Drawing.Size(76, 70);
            this.btnConfiguration.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Default;
            this.btnConfiguration.TabIndex = 20;
            this.btnConfiguration.Text = "Configuración";
            this.btnConfiguration.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnConfiguration.UseVisualStyleBackColor = true;
            this.btnConfiguration.Click += new System.EventHandler(this.btnConfiguration_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.panel1.Controls.Add(this.btnClearCoinsDevice);
            this.panel1.Controls.Add(this.btnCollectAll);
            this.panel1.Controls.Add(this.btnOpenBillDevice);
            this.panel1.Controls.Add(this.btnOpenCoinsDevice);
            this.panel1.Controls.Add(this.btnConfiguration);
            this.panel1.ForeColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(12, 83);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(469, 122);
            this.panel1.TabIndex = 21;
            // 
            // btnClearCoinsDevice
            // 
            this.btnClearCoinsDevice.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnClearCoinsDevice.AutoEllipsis = true;
            this.btnClearCoinsDevice.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnClearCoinsDevice.FlatAppearance.BorderSize = 0;
            this.btnClearCoinsDevice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClearCoinsDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClearCoinsDevice.ForeColor = System.Drawing.Color.Black;
            this.btnClearCoinsDevice.Image = null;
            this.btnClearCoinsDevice.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnClearCoinsDevice.KeepOriginalImageSize = false;
            this.btnClearCoinsDevice.Location = new System.Drawing.Point(284, 24);
            this.btnClearCoinsDevice.Name = "btnClearCoinsDevice";
            this.btnClearCoinsDevice.Size = new System.Drawing.Size(76, 70);
            this.btnClearCoinsDevice.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Default;
            this.btnClearCoinsDevice.TabIndex = 23;
            this.btnClearCoinsDevice.Text = "Vaciar Cajón Monedas";
            this.btnClearCoinsDevice.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnClearCoinsDevice.UseVisualStyleBackColor = true;
            this.btnClearCoinsDevice.Click += new System.EventHandler(this.btnClearCoinDevice_Click);
            // 
            // btnCollectAll
            // 
            this.btnCollectAll.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnCollectAll.AutoEllipsis = true;
            this.btnCollectAll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCollectAll.FlatAppearance.BorderSize = 0;
            this.btnCollectAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCollectAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCollectAll.ForeColor = System.Drawing.Color.Black;
            this.btnCollectAll.Image = null;
            this.btnCollectAll.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnCollectAll.KeepOriginalImageSize = false;
            this.btnCollectAll.Location = new System.Drawing.Point(192, 24);
            this.btnCollectAll.Name = "btnCollectAll";
            this.btnCollectAll.Size = new System.Drawing.Size(76, 70);
            this.btnCollectAll.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Default;
            this.btnCollectAll.TabIndex = 22;
            this.btnCollectAll.Text = "Vaciar Recicladores";
            this.btnCollectAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnCollectAll.UseVisualStyleBackColor = true;
            this.btnCollectAll.Click += new System.EventHandler(this.btnCollectAll_Click);
            // 
            // btnOpenBillDevice
            // 
            this.btnOpenBillDevice.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnOpenBillDevice.AutoEllipsis = true;
            this.btnOpenBillDevice.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnOpenBillDevice.FlatAppearance.BorderSize = 0;
            this.btnOpenBillDevice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOpenBillDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOpenBillDevice.ForeColor = System.Drawing.Color.Black;
            this.btnOpenBillDevice.Image = null;
            this.btnOpenBillDevice.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnOpenBillDevice.KeepOriginalImageSize = false;
            this.btnOpenBillDevice.Location = new System.Drawing.Point(103, 24);
            this.btnOpenBillDevice.Name = "btnOpenBillDevice";
            this.btnOpenBillDevice.Size = new System.Drawing.Size(76, 70);
            this.btnOpenBillDevice.Style = CALVILIO.UI.SkinnableControls.ButtonStyle.Default;
            this.btnOpenBillDevice.TabIndex = 21;
            this.btnOpenBillDevice.Text = "Abrir Cajón Billetes";
            this.btnOpenBillDevice.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnOpenBillDevice.UseVisualStyleBackColor = true;
            this.btnOpenBillDevice.Click += new System.EventHandler(this.btnOpenBillCashdrawer_Click);
            // 
            // AdvancedOptionsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.ClientSize = new System.Drawing.Size(500, 272);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnClose);
            this.Name = "AdvancedOptionsView";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
