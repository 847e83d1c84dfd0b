/*
 * Lets the user choose whether bar and kitchen preparation orders are sent to printers, pick a
 * printer for each, and print a test ticket. The two checkboxes and two combo boxes are bound to
 * WizardState through Binder. BindTo loads the printer list into both combos before the base
 * binding copies state values into the controls. Each test button first pushes the control values
 * back into the model, then hands the selected printer name to the presenter. The presenter builds
 * a sample preparation inside a unit of work and sends it through the kitchen printing service,
 * showing a message box when a PrintException occurs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Wizard.ViewModel;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.Windows.Forms.DataBinding;

namespace CALVILIO.POS.Wizard.UI.Pages.PreparationPrinters
{
    using Common.Localization;
    
    public partial class PreparationPrintersPage : WizardInnerPage, IPreparationPrintersPage
    {   

        /// <summary>
        /// Only builds the controls. The binders, click handlers and enable toggles are set up by
        /// the constructor that takes an IErrorProvider, so an instance made here has none of them.
        /// </summary>
        public PreparationPrintersPage()
        {
            InitializeComponent();
        }

        public PreparationPrintersPage(IErrorProvider errorProvider) : base(errorProvider)
        {
            InitializeComponent();
            
            // Must follow InitializeComponent, because ConfigureView wraps the controls it
            // creates.
            ConfigureView();
            
            // The CheckedChanged handlers are already attached, but setting Checked to a value it
            // already holds raises no event. The Enabled states are therefore set directly below
            // so the combos and test buttons start disabled.
            chkSendBarPreparations.Checked = false;
            chkSendKitchenPreparations.Checked = false;
            
            cmbKitchenPrinters.Enabled = btnPrintKitchenPreparation.Enabled = chkSendKitchenPreparations.Checked;                                                
            cmbBarPrinters.Enabled = btnPrintBarPreparation.Enabled = chkSendBarPreparations.Checked;
        }
        
        /// <summary>
        /// Replaces the designer's fixed Spanish texts with localized resource texts.
        /// </summary>
        public override void Translate()
        {
            Caption = Localize.Text(Res.Cfg.PREPARATION_PRINTERS_PAGE_CAPTION_LBL);
            Preface = Localize.Text(Res.Cfg.PREPARATION_PRINTERS_PAGE_PREFACE_LBL);
            lblInfo.Text = Localize.Text(Res.Cfg.PREPARATION_PRINTERS_PAGE_INFO_LBL);
            
            chkSendBarPreparations.Text = Localize.Text(Res.Cfg.PREPARATION_PRINTERS_PAGE_SEND_TO_BAR_CHK);
            lblBarPrinter.Text = Localize.Text(Res.Cfg.PREPARATION_PRINTERS_PAGE_BAR_PRINTER_LBL);
            chkSendKitchenPreparations.Text = Localize.Text(Res.Cfg.PREPARATION_PRINTERS_PAGE_SEND_TO_KITCHEN_CHK);
            lblKitchenPrinter.Text = Localize.Text(Res.Cfg.PREPARATION_PRINTERS_PAGE_KITCHEN_PRINTER_LBL);
            
            btnPrintBarPreparation.Text = Localize.Text(Res.Cfg.PREPARATION_PRINTERS_PAGE_PRINT_BAR_PREPARATION_BTN);
            btnPrintKitchenPreparation.Text = Localize.Text(Res.Cfg.PREPARATION_PRINTERS_PAGE_PRINT_KITCHEN_PREPARATION_BTN);
        }
           
        private ListControlBinder<WizardState> barPrintersBinder;
        private ListControlBinder<WizardState> kitchenPrintersBinder;
       
        private void ConfigureView()
        {
            // The target properties are given as strings. Renaming SelectedBarPrinter or
            // SelectedKitchenPrinter in WizardState is not caught at compile time.
            barPrintersBinder = new ListControlBinder<WizardState>(cmbBarPrinters, "SelectedBarPrinter", ErrorProvider);
            kitchenPrintersBinder = new ListControlBinder<WizardState>(cmbKitchenPrinters, "SelectedKitchenPrinter", ErrorProvider);

            Configure.TheScreen()
                .On(btnPrintBarPreparation).Click.Do(PrintBarPreparationTest)
                .On(btnPrintKitchenPreparation).Click.Do(PrintKitchenPreparationTest);
                        
            Configure.The(Binder)
                .And.BindProperty(x => x.UseBarPrinter).To(chkSendBarPreparations)
                .And.BindProperty(x => x.UseKitchenPrinter).To(chkSendKitchenPreparations)
                .And.Add(barPrintersBinder)
                .And.Add(kitchenPrintersBinder);

            // Keeps the combo and its test button usable only while the matching checkbox is
            // checked. This also runs when binding sets the checkbox from the state.
            chkSendKitchenPreparations.CheckedChanged += (e,f) =>
            {
                cmbKitchenPrinters.Enabled = btnPrintKitchenPreparation.Enabled = chkSendKitchenPreparations.Checked;
            };

            chkSendBarPreparations.CheckedChanged += (e, f) =>
            {
                cmbBarPrinters.Enabled = btnPrintBarPreparation.Enabled = chkSendBarPreparations.Checked;
            };

            barPrintersBinder.AllowNullValue = false;
            kitchenPrintersBinder.AllowNullValue = false;
        }

        public override void BindTo(WizardState state)
        {
            // Both combos get the same printer list. It is filled before base.BindTo so the stored
            // selections can match an item in the list.
            barPrintersBinder.FillWith(state.Printers);
            kitchenPrintersBinder.FillWith(state.Printers);
            base.BindTo(state);
        }
        
        private void PrintTest(string printer)
        {
            ((IPreparationPrintersPagePresenter)Presenter).PrintTest(printer);
        }
        
        private void PrintBarPreparationTest()
        {
            // Writes the current control values into the model first, so a printer just picked in
            // the combo is the one tested, not the last value saved.
            Binder.UpdateModel();        
            PrintTest(Binder.GetModel().SelectedBarPrinter);
        }
        
        private void PrintKitchenPreparationTest()
        {
            Binder.UpdateModel();        
            PrintTest(Binder.GetModel().SelectedKitchenPrinter);
        }

        public override void ConfigureForLite(WizardState state)
        {
            // In lite mode only the bar panel is hidden; the kitchen controls stay visible.
            pnlPrinters.Visible = !state.IsLite;
        }
    }
    
    public class PreparationPrintersPagePresenter : WizardPagePresenter, IPreparationPrintersPagePresenter
    {
        private readonly CALVILIO.POS.Domain.Services.IKitchenPrintingService printService;
        private readonly CALVILIO.POS.Domain.Repositories.IPosGroupRepository posGroupRepository;
       
        public PreparationPrintersPagePresenter(IPreparationPrintersPage page, IMessageBoxProvider messageBox, CALVILIO.POS.Domain.Services.IKitchenPrintingService printService, CALVILIO.POS.Domain.Repositories.IPosGroupRepository posGroupRepository) : base(page, messageBox) 
        {
            this.printService = printService;
            this.posGroupRepository = posGroupRepository;
        }

        /// <summary>
        /// Catches only PrintException. Other exceptions leave this method, for example the one
        /// from First() when the repository returns no groups.
        /// </summary>
        public void PrintTest(string printerName)
        {
            try
            {
                var pc = new Pos();
                using (var uow = CALVILIO.Stack.Persistence.UnitOfWork.Start())
                using (var tx = uow.BeginTransaction())
                {                    
                    // The group is read inside the unit of work and transaction; the Pos itself is
                    // a throwaway object used only to build the sample.
                    pc.Group = posGroupRepository.FindAll().First();
                    var preparationType = new CALVILIO.POS.Domain.Ordering.PreparationType("Barra"); 
                    var preparationOrder = new CALVILIO.POS.Domain.Ordering.PreparationOrder("Varios", 1);
                    
                    // Makes a sample product of the fixed preparation type with the given name;
                    // the other constructor arguments are fixed values.
                    Func<string, CALVILIO.POS.Domain.Kitchen.CoursePreparedProduct> product = (name => 
                        new CALVILIO.POS.Domain.Kitchen.CoursePreparedProduct(1, name, 0, "", 0, "", preparationType));

                    // For each entry in pc.KitchenPrinters, builds a sample order: a fixed origin
                    // with localized user and location samples, and two courses, the second with
                    // one add-in product. Only the first result of Create is kept and printed to
                    // printerName. The KitchenPrinter wrapping printerName accepts only the sample
                    // preparation type. If pc.KitchenPrinters is empty, nothing is printed.
                    pc.KitchenPrinters.Select(kitchenPrinter => 
                        CALVILIO.POS.Domain.Kitchen.Printers.PrinterPreparation.Create(
                             new CALVILIO.POS.Domain.Kitchen.Printers.KitchenCommandOrigin(
                            "334", 
                             Localize.Text(Res.Cfg.PREPARATION_PRINTERS_USER_SAMPLE),
                            DateTime.Now,
                            1, 
                             Localize.Text(Res.Cfg.PREPARATION_PRINTERS_LOCATION_SAMPLE),
                             pc.KitchenPrintTemplate,
                             kitchenPrinter, 4, false, 
                            CALVILIO.POS.Domain.Kitchen.Printers.SalesOrderInfo.Empty()),
                            new CALVILIO.POS.Domain.Kitchen.Printers.KitchenPrinter("Bebidas", printerName, preparationType.AsArray()),
                            new CALVILIO.POS.Domain.Kitchen.Printers.Course[]
                            {
                                new CALVILIO.POS.Domain.Kitchen.Printers.Course(Localize.Text(Res.Cfg.PREPARATION_PRINTERS_FAMILY1_SAMPLE), product( Localize.Text(Res.Cfg.PREPARATION_PRINTERS_PRODUCT1_SAMPLE)), new CALVILIO.POS.Domain.Kitchen.CoursePreparedProduct[0], "", 2, preparationOrder, false, "", new CALVILIO.POS.Domain.Kitchen.CourseRemovedIngredient[0], null),
                                new CALVILIO.POS.Domain.Kitchen.Printers.Course(Localize.Text(Res.Cfg.PREPARATION_PRINTERS_FAMILY2_SAMPLE), product( Localize.Text(Res.Cfg.PREPARATION_PRINTERS_PRODUCT2_SAMPLE)), new [] {product(Localize.Text(Res.Cfg.PREPARATION_PRINTERS_PRODUCT2_ADDIN_SAMPLE))}, "", 3, preparationOrder, false, "", new CALVILIO.POS.Domain.Kitchen.CourseRemovedIngredient[0], null)
                            }, false).First()).Each(data => printService.PrintOrder(data, printerName));
                    
                    // Commits only after every print call returns; a PrintException skips the
                    // commit.
                    tx.Commit();
                }
            }
            catch(CALVILIO.POS.Common.Exceptions.PrintException e)
            {
                // Shows the localized error text with the exception's message as a warning box
                // with an error icon.
                MessageBox.Show(Localize.Text(Res.Msg.MSG_PRINT_TEST_ERROR, e.Message), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Error);
            }
        }        
    }
}
