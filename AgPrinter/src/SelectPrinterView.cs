/*
 * Dialog that lists the installed printers, preselects the one stored in AppSettings and, on
 * confirmation, saves the chosen name so later print requests use it.
 */
using System;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace AgPrinter
{
    public partial class SelectPrinterView : Form
    {
        private readonly AppSettings settings;

        public SelectPrinterView()
        {
            InitializeComponent();

            this.settings = AppSettings.Get();

            var availableNamePrinters = PrinterSettings.InstalledPrinters.Cast<string>().ToList();
            cmbAvailablePrinters.DataSource = availableNamePrinters;
            cmbAvailablePrinters.SelectedItem = settings.PrinterName;
            lblVersion.Text = $"Versión {Application.ProductVersion}";
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            var selectedPrinterName = cmbAvailablePrinters.SelectedItem;
            // SelectedItem is null when the list is empty or nothing is chosen; the dialog then
            // stays open.
            if (selectedPrinterName == null)
            {
                MessageBox.Show("Debe seleccionar una impresora", "Atención", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            settings.PrinterName = selectedPrinterName.ToString();

            AppSettings.Save(settings);

            // Setting DialogResult closes the modal dialog opened with ShowDialog.
            this.DialogResult = DialogResult.OK;
        }
    }
}
