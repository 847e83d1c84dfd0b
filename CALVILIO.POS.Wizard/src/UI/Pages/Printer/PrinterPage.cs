/*
 * Lets the user pick the ticket printer and print template type from two combo boxes bound to
 * SelectedTicketPrinter and SelectedPrinterType on the wizard state, and print a test ticket.
 * BindTo loads the available printers and template types into the combos, then hands over to the
 * base binding. The test button copies the current selections into the model. It then passes them,
 * with the model's language code, to the presenter.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Wizard.ViewModel;
using CALVILIO.Windows.Forms.DataBinding;
using System;
using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Printing.Data;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;

namespace CALVILIO.POS.Wizard.UI.Pages.Printer
{
    public partial class PrinterPage : WizardInnerPage, IPrinterPage
    {
        private ListControlBinder<WizardState> printerBinder;
        private ListControlBinder<WizardState> printTypeBinder;

        public PrinterPage()
        {
            InitializeComponent();
        }

        public PrinterPage(IErrorProvider errorProvider)
            : base(errorProvider)
        {
            InitializeComponent();
            ConfigureView();
        }

        private void ConfigureView()
        {
            printerBinder = new ListControlBinder<WizardState>(cmbPrinters, "SelectedTicketPrinter", ErrorProvider);
            printTypeBinder = new ListControlBinder<WizardState>(cmbPrintTemplateType, "SelectedPrinterType", ErrorProvider);

            Configure.TheScreen()
                .On(btnTestPrinter).Click
                .Do(() => PrintTest());

            Configure.The(Binder)
                .Add(printerBinder)
                .Add(printTypeBinder);

            printerBinder.AllowNullValue = false;
            printTypeBinder.AllowNullValue = false;

            // Shows each template type by its enum description instead of its raw name; the cast
            // fails for any item that is not an enum.
            printTypeBinder.FormatValueWith(x => ((Enum) x).GetDescription());
        }


        public override void Translate()
        {
            Caption = Localize.Text(Res.Cfg.PRINTER_PAGE_CAPTION_LBL);
            Preface = Localize.Text(Res.Cfg.PRINTER_PAGE_PREFACE_LBL);

            lblInfo.Text = Localize.Text(Res.Cfg.PRINTER_PAGE_INFO_LBL);
            lblPrinter.Text = Localize.Text(Res.Cfg.PRINTER_PAGE_PRINTER_LBL);
            lblType.Text = Localize.Text(Res.Cfg.PRINTER_PAGE_TYPE_LBL);
            btnTestPrinter.Text = Localize.Text(Res.Cfg.PRINTER_PAGE_TEST_PRINTER_BTN);
        }

        public override void BindTo(WizardState state)
        {
            // Items are filled before the base binding runs, so the lists are in place before the
            // model's values are bound.
            printerBinder.FillWith(state.Printers);
            printTypeBinder.FillWith(state.ExistingPrinterTypes);

            base.BindTo(state);
        }

        private void PrintTest()
        {            
            // This first copies the combos' current selections into the model, which the next
            // lines then read. The cast to PrinterPagePresenter fails if a presenter of another
            // type is attached.
            Binder.UpdateModel();
            ((PrinterPagePresenter) Presenter).PrintTest(Binder.GetModel().SelectedTicketPrinter, Binder.GetModel()
                .SelectedPrinterType, Binder.GetModel().LanguageCode);
        }
    }
}
