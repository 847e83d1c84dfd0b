using System.ComponentModel;
using System.Windows.Forms;

namespace CALVILIO.POS.ServerCfgApplication.Management.Modules
{
    partial class ActivateHubModulesView
    {
        private IContainer components = null;
        private GroupBox grpModules;
        private CheckBox chkActivateStock;
        private Button btnOk;
        private Button btnCancel;
        private CheckBox chkEmailingModule;
        private CheckBox chkCashControlModule;
        private CheckBox chkPriceListSchedulerModule;
        private CheckBox chkEnableSaleFormats;
        private LinkLabel lnkConfigureIntegrationServices;
        private CheckBox chkEnableIntegrationServicesModule;
        private Label lblInfo;
        private CheckBox chkEnableCctv;
        private CheckBox chkEnableCardProcessorModule;
        private Panel pnlGStockConfiguration;
        private Button btnTestGStockSettings;
        private TextBox txtGStockClientSecret;
        private TextBox txtGStockClientId;
        private Label lblGStockClientSecret;
        private Label lblGStockClientId;
        private CheckBox chkEnableGStockModule;
        private CheckBox chkEnableTablePayment;
        private CheckBox chkEnableAttendanceModule;
        private CheckBox chkEnableSmartMenu;
        private Label lblOnlineReservationsModule;
        private ComboBox cmbOnlineReservationsType;
        private CheckBox chkEnableTraceabilityModule;
        private CheckBox chkEnableTicketBAI;
        private CheckBox chkEnableDelivery;
        private Label lblScaleType;
        private ComboBox cmbScaleType;
        private CheckBox chkEnableScaleSystem;
        private CheckBox chkEnableSizeAndColorModule;

        private void InitializeComponent()
        {
            this.grpModules = new System.Windows.Forms.GroupBox();
            this.chkEnableSizeAndColorModule = new System.Windows.Forms.CheckBox();
            this.lblScaleType = new System.Windows.Forms.Label();
            this.cmbScaleType = new System.Windows.Forms.ComboBox();
            this.chkEnableScaleSystem = new System.Windows.Forms.CheckBox();
            this.chkEnableDelivery = new System.Windows.Forms.CheckBox();
            this.chkEnableTicketBAI = new System.Windows.Forms.CheckBox();
            this.chkEnableTraceabilityModule = new System.Windows.Forms.CheckBox();
            this.lblOnlineReservationsModule = new System.Windows.Forms.Label();
            this.cmbOnlineReservationsType = new System.Windows.Forms.ComboBox();
            this.chkEnableSmartMenu = new System.Windows.Forms.CheckBox();
            this.chkEnableAttendanceModule = new System.Windows.Forms.CheckBox();
            this.chkEnableTablePayment = new System.Windows.Forms.CheckBox();
            this.pnlGStockConfiguration = new System.Windows.Forms.Panel();
            this.btnTestGStockSettings = new System.Windows.Forms.Button();
            this.txtGStockClientSecret = new System.Windows.Forms.TextBox();
            this.txtGStockClientId = new System.Windows.Forms.TextBox();
            this.lblGStockClientSecret = new System.Windows.Forms.Label();
            this.lblGStockClientId = new System.Windows.Forms.Label();
            this.chkEnableGStockModule = new System.Windows.Forms.CheckBox();
            this.chkEnableCardProcessorModule = new System.Windows.Forms.CheckBox();
            this.chkEnableCctv = new System.Windows.Forms.CheckBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.lnkConfigureIntegrationServices = new System.Windows.Forms.LinkLabel();
            this.chkEnableIntegrationServicesModule = new System.Windows.Forms.CheckBox();
            this.chkEnableSaleFormats = new System.Windows.Forms.CheckBox();
            this.chkPriceListSchedulerModule = new System.Windows.Forms.CheckBox();
            this.chkCashControlModule = new System.Windows.Forms.CheckBox();
            this.chkEmailingModule = new System.Windows.Forms.CheckBox();
            this.chkActivateStock = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpModules.SuspendLayout();
            this.pnlGStockConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpModules
            // 
            this.grpModules.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right));
            this.grpModules.Controls.Add(this.chkEnableSizeAndColorModule);
            this.grpModules.Controls.Add(this.lblScaleType);
            this.grpModules.Controls.Add(this.cmbScaleType);
            this.grpModules.Controls.Add(this.chkEnableScaleSystem);
            this.grpModules.Controls.Add(this.chkEnableDelivery);
            this.grpModules.Controls.Add(this.chkEnableTicketBAI);
            this.grpModules.Controls.Add(this.chkEnableTraceabilityModule);
            this.grpModules.Controls.Add(this.lblOnlineReservationsModule);
            this.grpModules.Controls.Add(this.cmbOnlineReservationsType);
            this.grpModules.Controls.Add(this.chkEnableSmartMenu);
            this.grpModules.Controls.Add(this.chkEnableAttendanceModule);
            this.grpModules.Controls.Add(this.chkEnableTablePayment);
            this.grpModules.Controls.Add(this.pnlGStockConfiguration);
            this.grpModules.Controls.Add(this.chkEnableGStockModule);
            this.grpModules.Controls.Add(this.chkEnableCardProcessorModule);
            this.grpModules.Controls.Add(this.chkEnableCctv);
            this.grpModules.Controls.Add(this.lblInfo);
            this.grpModules.Controls.Add(this.lnkConfigureIntegrationServices);
            this.grpModules.Controls.Add(this.chkEnableIntegrationServicesModule);
            this.grpModules.Controls.Add(this.chkEnableSaleFormats);
            this.grpModules.Controls.Add(this.chkPriceListSchedulerModule);
            this.grpModules.Controls.Add(this.chkCashControlModule);
            this.grpModules.Controls.Add(this.chkEmailingModule);
            this.grpModules.Controls.Add(this.chkActivateStock);
            this.grpModules.Location = new System.Drawing.Point(4, 8);
            this.grpModules.Name = "grpModules";
            this.grpModules.Size = new System.Drawing.Size(777, 390);
            this.grpModules.TabIndex = 0;
            this.grpModules.TabStop = false;
            this.grpModules.Text = "Módulos Disponibles";
            // 
            // chkEnableSizeAndColorModule
            // 
            this.chkEnableSizeAndColorModule.AutoSize = true;
            this.chkEnableSizeAndColorModule.FlatStyle = FlatStyle.Flat;
            this.chkEnableSizeAndColorModule.Location = new System.Drawing.Point(404, 360);
            this.chkEnableSizeAndColorModule.Name = "chkEnableSizeAndColorModule";
            this.chkEnableSizeAndColorModule.Size = new System.Drawing.Size(186, 17);
            this.chkEnableSizeAndColorModule.TabIndex = 23;
            this.chkEnableSizeAndColorModule.Text = "Activar Módulo de Tallas y Colores";
            this.chkEnableSizeAndColorModule.UseVisualStyleBackColor = true;
            // 
            // lblScaleType
            // 
            this.lblScaleType.Location = new System.Drawing.Point(417, 329);
            this.lblScaleType.Name = "lblScaleType";
            this.lblScaleType.Size = new System.Drawing.Size(106, 13);
            this.lblScaleType.TabIndex = 21;
            this.lblScaleType.Text = "Tipo de Balanzas:";
            // 
            // cmbScaleType
            // 
            this.cmbScaleType.FormattingEnabled = true;
            this.cmbScaleType.Location = new System.Drawing.Point(529, 328);
            this.cmbScaleType.Name = "cmbScaleType";
            this.cmbScaleType.Size = new System.Drawing.Size(92, 21);
            this.cmbScaleType.TabIndex = 22;
            // 
            // chkEnableScaleSystem
            // 
            this.chkEnableScaleSystem.AutoSize = true;
            this.chkEnableScaleSystem.FlatStyle = FlatStyle.Flat;
            this.chkEnableScaleSystem.Location = new System.Drawing.Point(404, 300);
            this.chkEnableScaleSystem.Name = "chkEnableScaleSystem";
            this.chkEnableScaleSystem.Size = new System.Drawing.Size(211, 17);
            this.chkEnableScaleSystem.TabIndex = 20;
            this.chkEnableScaleSystem.Text = "Activar Módulo de Balanzas Autónomas";
            this.chkEnableScaleSystem.UseVisualStyleBackColor = true;
            // 
            // chkEnableDelivery
            // 
            this.chkEnableDelivery.AutoSize = true;
            this.chkEnableDelivery.FlatStyle = FlatStyle.Flat;
            this.chkEnableDelivery.Location = new System.Drawing.Point(424, 188);
            this.chkEnableDelivery.Name = "chkEnableDelivery";
            this.chkEnableDelivery.Size = new System.Drawing.Size(150, 17);
            this.chkEnableDelivery.TabIndex = 15;
            this.chkEnableDelivery.Text = "Activar Módulo de Delivery";
            this.chkEnableDelivery.UseVisualStyleBackColor = true;
            // 
            // chkEnableTicketBAI
            // 
            this.chkEnableTicketBAI.AutoSize = true;
            this.chkEnableTicketBAI.FlatStyle = FlatStyle.Flat;
            this.chkEnableTicketBAI.Location = new System.Drawing.Point(404, 272);
            this.chkEnableTicketBAI.Name = "chkEnableTicketBAI";
            this.chkEnableTicketBAI.Size = new System.Drawing.Size(162, 17);
            this.chkEnableTicketBAI.TabIndex = 19;
            this.chkEnableTicketBAI.Text = "Activar Módulo de Ticket BAI";
            this.chkEnableTicketBAI.UseVisualStyleBackColor = true;
            // 
            // chkEnableTraceabilityModule
            // 
            this.chkEnableTraceabilityModule.AutoSize = true;
            this.chkEnableTraceabilityModule.FlatStyle = FlatStyle.Flat;
            this.chkEnableTraceabilityModule.Location = new System.Drawing.Point(404, 244);
            this.chkEnableTraceabilityModule.Name = "chkEnableTraceabilityModule";
            this.chkEnableTraceabilityModule.Size = new System.Drawing.Size(169, 17);
            this.chkEnableTraceabilityModule.TabIndex = 18;
            this.chkEnableTraceabilityModule.Text = "Activar Módulo de Trazabilidad";
            this.chkEnableTraceabilityModule.UseVisualStyleBackColor = true;
            // 
            // lblOnlineReservationsModule
            // 
            this.lblOnlineReservationsModule.Location = new System.Drawing.Point(404, 216);
            this.lblOnlineReservationsModule.Name = "lblOnlineReservationsModule";
            this.lblOnlineReservationsModule.Size = new System.Drawing.Size(140, 20);
            this.lblOnlineReservationsModule.TabIndex = 16;
            this.lblOnlineReservationsModule.Text = "Modulo de reservas online:";
            // 
            // cmbOnlineReservationsType
            // 
            this.cmbOnlineReservationsType.FormattingEnabled = true;
            this.cmbOnlineReservationsType.Location = new System.Drawing.Point(548, 212);
            this.cmbOnlineReservationsType.Name = "cmbOnlineReservationsType";
            this.cmbOnlineReservationsType.Size = new System.Drawing.Size(168, 21);
            this.cmbOnlineReservationsType.TabIndex = 17;
            // 
            // chkEnableSmartMenu
            // 
            this.chkEnableSmartMenu.AutoSize = true;
            this.chkEnableSmartMenu.FlatStyle = FlatStyle.Flat;
            this.chkEnableSmartMenu.Location = new System.Drawing.Point(404, 160);
            this.chkEnableSmartMenu.Name = "chkEnableSmartMenu";
            this.chkEnableSmartMenu.Size = new System.Drawing.Size(169, 17);
            this.chkEnableSmartMenu.TabIndex = 13;
            this.chkEnableSmartMenu.Text = "Activar Módulo de Carta Digital";
            this.chkEnableSmartMenu.UseVisualStyleBackColor = true;
            // 
            // chkEnableAttendanceModule
            // 
            this.chkEnableAttendanceModule.AutoSize = true;
            this.chkEnableAttendanceModule.FlatStyle = FlatStyle.Flat;
            this.chkEnableAttendanceModule.Location = new System.Drawing.Point(404, 132);
            this.chkEnableAttendanceModule.Name = "chkEnableAttendanceModule";
            this.chkEnableAttendanceModule.Size = new System.Drawing.Size(151, 17);
            this.chkEnableAttendanceModule.TabIndex = 12;
            this.chkEnableAttendanceModule.Text = "Activar Módulo de Fichajes";
            this.chkEnableAttendanceModule.UseVisualStyleBackColor = true;
            // 
            // chkEnableTablePayment
            // 
            this.chkEnableTablePayment.AutoSize = true;
            this.chkEnableTablePayment.FlatStyle = FlatStyle.Flat;
            this.chkEnableTablePayment.Location = new System.Drawing.Point(48, 208);
            this.chkEnableTablePayment.Name = "chkEnableTablePayment";
            this.chkEnableTablePayment.Size = new System.Drawing.Size(131, 17);
            this.chkEnableTablePayment.TabIndex = 7;
            this.chkEnableTablePayment.Text = "Habilitar pago en mesa";
            this.chkEnableTablePayment.UseVisualStyleBackColor = true;
            // 
            // pnlGStockConfiguration
            // 
            this.pnlGStockConfiguration.Controls.Add(this.btnTestGStockSettings);
            this.pnlGStockConfiguration.Controls.Add(this.txtGStockClientSecret);
            this.pnlGStockConfiguration.Controls.Add(this.txtGStockClientId);
            this.pnlGStockConfiguration.Controls.Add(this.lblGStockClientSecret);
            this.pnlGStockConfiguration.Controls.Add(this.lblGStockClientId);
            this.pnlGStockConfiguration.Location = new System.Drawing.Point(28, 252);
            this.pnlGStockConfiguration.Name = "pnlGStockConfiguration";
            this.pnlGStockConfiguration.Size = new System.Drawing.Size(340, 96);
            this.pnlGStockConfiguration.TabIndex = 8;
            // 
            // btnTestGStockSettings
            // 
            this.btnTestGStockSettings.FlatStyle = FlatStyle.Flat;
            this.btnTestGStockSettings.Location = new System.Drawing.Point(80, 64);
            this.btnTestGStockSettings.Name = "btnTestGStockSettings";
            this.btnTestGStockSettings.Size = new System.Drawing.Size(132, 23);
            this.btnTestGStockSettings.TabIndex = 2;
            this.btnTestGStockSettings.Text = "Probar Conexión";
            this.btnTestGStockSettings.UseVisualStyleBackColor = true;
            // 
            // txtGStockClientSecret
            // 
            this.txtGStockClientSecret.BorderStyle = BorderStyle.FixedSingle;
            this.txtGStockClientSecret.Location = new System.Drawing.Point(124, 33);
            this.txtGStockClientSecret.Name = "txtGStockClientSecret";
            this.txtGStockClientSecret.Size = new System.Drawing.Size(168, 20);
            this.txtGStockClientSecret.TabIndex = 1;
            // 
            // txtGStockClientId
            // 
            this.txtGStockClientId.BorderStyle = BorderStyle.FixedSingle;
            this.txtGStockClientId.Location = new System.Drawing.Point(124, 5);
            this.txtGStockClientId.Name = "txtGStockClientId";
            this.txtGStockClientId.Size = new System.Drawing.Size(168, 20);
            this.txtGStockClientId.TabIndex = 0;
            // 
            // lblGStockClientSecret
            // 
            this.lblGStockClientSecret.AutoSize = true;
            this.lblGStockClientSecret.Location = new System.Drawing.Point(8, 37);
            this.lblGStockClientSecret.Name = "lblGStockClientSecret";
            this.lblGStockClientSecret.Size = new System.Drawing.Size(64, 13);
            this.lblGStockClientSecret.TabIndex = 2;
            this.lblGStockClientSecret.Text = "Contraseña:";
            // 
            // lblGStockClientId
            // 
            this.lblGStockClientId.AutoSize = true;
            this.lblGStockClientId.Location = new System.Drawing.Point(8, 9);
            this.lblGStockClientId.Name = "lblGStockClientId";
            this.lblGStockClientId.Size = new System.Drawing.Size(46, 13);
            this.lblGStockClientId.TabIndex = 0;
            this.lblGStockClientId.Text = "Usuario:";
            // 
            // chkEnableGStockModule
            // 
            this.chkEnableGStockModule.AutoSize = true;
            this.chkEnableGStockModule.FlatStyle = FlatStyle.Flat;
            this.chkEnableGStockModule.Location = new System.Drawing.Point(20, 229);
            this.chkEnableGStockModule.Name = "chkEnableGStockModule";
            this.chkEnableGStockModule.Size = new System.Drawing.Size(208, 17);
            this.chkEnableGStockModule.TabIndex = 8;
            this.chkEnableGStockModule.Text = "Activar Módulo de Enlace con G-Stock";
            this.chkEnableGStockModule.UseVisualStyleBackColor = true;
            // 
            // chkEnableCardProcessorModule
            // 
            this.chkEnableCardProcessorModule.AutoSize = true;
            this.chkEnableCardProcessorModule.FlatStyle = FlatStyle.Flat;
            this.chkEnableCardProcessorModule.Location = new System.Drawing.Point(20, 184);
            this.chkEnableCardProcessorModule.Name = "chkEnableCardProcessorModule";
            this.chkEnableCardProcessorModule.Size = new System.Drawing.Size(253, 17);
            this.chkEnableCardProcessorModule.TabIndex = 6;
            this.chkEnableCardProcessorModule.Text = "Activar Módulo de Enlace con Pasarela de Pago";
            this.chkEnableCardProcessorModule.UseVisualStyleBackColor = true;
            // 
            // chkEnableCctv
            // 
            this.chkEnableCctv.AutoSize = true;
            this.chkEnableCctv.FlatStyle = FlatStyle.Flat;
            this.chkEnableCctv.Location = new System.Drawing.Point(20, 136);
            this.chkEnableCctv.Name = "chkEnableCctv";
            this.chkEnableCctv.Size = new System.Drawing.Size(198, 17);
            this.chkEnableCctv.TabIndex = 4;
            this.chkEnableCctv.Text = "Activar Módulo de Cámaras de Video";
            this.chkEnableCctv.UseVisualStyleBackColor = true;
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(12, 24);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(756, 32);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Desde esta ventana podrá activar módulos que ofrecen nuevas opciones en Ágora. Tenga en cuenta que algunos módulos pueden suponer una penalización en el rendimiento de l" +
                "a aplicación.";
            // 
            // lnkConfigureIntegrationServices
            // 
            this.lnkConfigureIntegrationServices.AutoSize = true;
            this.lnkConfigureIntegrationServices.Location = new System.Drawing.Point(424, 86);
            this.lnkConfigureIntegrationServices.Name = "lnkConfigureIntegrationServices";
            this.lnkConfigureIntegrationServices.Size = new System.Drawing.Size(172, 13);
            this.lnkConfigureIntegrationServices.TabIndex = 10;
            this.lnkConfigureIntegrationServices.TabStop = true;
            this.lnkConfigureIntegrationServices.Text = "Configurar Servicios de Integración";
            // 
            // chkEnableIntegrationServicesModule
            // 
            this.chkEnableIntegrationServicesModule.AutoSize = true;
            this.chkEnableIntegrationServicesModule.FlatStyle = FlatStyle.Flat;
            this.chkEnableIntegrationServicesModule.Location = new System.Drawing.Point(404, 64);
            this.chkEnableIntegrationServicesModule.Name = "chkEnableIntegrationServicesModule";
            this.chkEnableIntegrationServicesModule.Size = new System.Drawing.Size(229, 17);
            this.chkEnableIntegrationServicesModule.TabIndex = 9;
            this.chkEnableIntegrationServicesModule.Text = "Activar Módulo de Servicios de Integración.";
            this.chkEnableIntegrationServicesModule.UseVisualStyleBackColor = true;
            // 
            // chkEnableSaleFormats
            // 
            this.chkEnableSaleFormats.AutoSize = true;
            this.chkEnableSaleFormats.FlatStyle = FlatStyle.Flat;
            this.chkEnableSaleFormats.Location = new System.Drawing.Point(20, 160);
            this.chkEnableSaleFormats.Name = "chkEnableSaleFormats";
            this.chkEnableSaleFormats.Size = new System.Drawing.Size(315, 17);
            this.chkEnableSaleFormats.TabIndex = 5;
            this.chkEnableSaleFormats.Text = "Activar Módulo de Formatos de Venta (Proporciones y Menús)";
            this.chkEnableSaleFormats.UseVisualStyleBackColor = true;
            // 
            // chkPriceListSchedulerModule
            // 
            this.chkPriceListSchedulerModule.AutoSize = true;
            this.chkPriceListSchedulerModule.FlatStyle = FlatStyle.Flat;
            this.chkPriceListSchedulerModule.Location = new System.Drawing.Point(20, 88);
            this.chkPriceListSchedulerModule.Name = "chkPriceListSchedulerModule";
            this.chkPriceListSchedulerModule.Size = new System.Drawing.Size(227, 17);
            this.chkPriceListSchedulerModule.TabIndex = 2;
            this.chkPriceListSchedulerModule.Text = "Activar Módulo de Programación de Tarifas";
            this.chkPriceListSchedulerModule.UseVisualStyleBackColor = true;
            // 
            // chkCashControlModule
            // 
            this.chkCashControlModule.AutoSize = true;
            this.chkCashControlModule.FlatStyle = FlatStyle.Flat;
            this.chkCashControlModule.Location = new System.Drawing.Point(20, 112);
            this.chkCashControlModule.Name = "chkCashControlModule";
            this.chkCashControlModule.Size = new System.Drawing.Size(202, 17);
            this.chkCashControlModule.TabIndex = 3;
            this.chkCashControlModule.Text = "Activar Módulo de Control de Efectivo";
            this.chkCashControlModule.UseVisualStyleBackColor = true;
            // 
            // chkEmailingModule
            // 
            this.chkEmailingModule.AutoSize = true;
            this.chkEmailingModule.FlatStyle = FlatStyle.Flat;
            this.chkEmailingModule.Location = new System.Drawing.Point(404, 104);
            this.chkEmailingModule.Name = "chkEmailingModule";
            this.chkEmailingModule.Size = new System.Drawing.Size(153, 17);
            this.chkEmailingModule.TabIndex = 11;
            this.chkEmailingModule.Text = "Activar Módulo de e-mailing";
            this.chkEmailingModule.UseVisualStyleBackColor = true;
            // 
            // chkActivateStock
            // 
            this.chkActivateStock.AutoSize = true;
            this.chkActivateStock.FlatStyle = FlatStyle.Flat;
            this.chkActivateStock.Location = new System.Drawing.Point(20, 64);
            this.chkActivateStock.Name = "chkActivateStock";
            this.chkActivateStock.Size = new System.Drawing.Size(192, 17);
            this.chkActivateStock.TabIndex = 1;
            this.chkActivateStock.Text = "Activar Módulo de Compras y Stock";
            this.chkActivateStock.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnOk.BackColor = System.Drawing.SystemColors.Control;
            this.btnOk.FlatStyle = FlatStyle.Flat;
            this.btnOk.Location = new System.Drawing.Point(616, 407);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "Aceptar";
            this.btnOk.UseVisualStyleBackColor = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(696, 407);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // ActivateHubModulesView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 435);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpModules);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivateHubModulesView";
            this.ShowInTaskbar = false;
            this.ShowKeyboardButton = true;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Activar Módulos Adicionales";
            this.Controls.SetChildIndex(this.grpModules, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.grpModules.ResumeLayout(false);
            this.grpModules.PerformLayout();
            this.pnlGStockConfiguration.ResumeLayout(false);
            this.pnlGStockConfiguration.PerformLayout();
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing
                && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
