/*
 * Builds the demo database for the setup wizard. CreateDB generates the schema and loads
 * restaurant or retail sample data, then trims that data for Lite. It then stores the skin, the
 * server settings, a sample email account, the ticket printer and the company name. Each stage
 * first sends a localized status message through notify, and the run ends with an empty message.
 * CleanDB stands apart and only asks the database creator for an empty database. Server settings
 * are shared state: EnableApplicationModules saves them and SaveEmailAccount loads them again
 * afterwards.
 */
using System;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.DB;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.ServerCfgApplication.DataLoaders;
using CALVILIO.POS.Wizard.ViewModel;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Wizard.Services.Impl
{
    public partial class DemoWizardDBCreator : IWizardDBCreator
    {
        private readonly IDBCreator dbCreator;
        private readonly RestaurantDataLoader restaurantDataLoader;
        private readonly IObjectPersister<ServerSettings> serverSettingsStore;
        private readonly ISkinProvider skinProvider;
        private readonly IPosRepository posRepository;
        private readonly IPrintTemplateRepository templateRepository;
        private readonly ICompanyRepository companyRepository;
        private readonly ISaleCenterRepository saleCenterRepository;
        private readonly IOfferRepository offerRepository;
        private readonly IPriceListRepository priceListRepository;
        private readonly IUserRepository userRepository;
        private readonly IEmailAccountRepository accountRepository;
        private readonly IWarehouseRepository warehouseRepository;
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly IEmailingRepository emailingRepository;
        private readonly ICustomerSpecialPriceRepository customerSpecialPriceRepository;
        private readonly RetailDataLoader retailDataLoader;
        /// <summary>
        /// Number of sale centres that ApplyLiteRestrictions keeps, taking the lowest Ids first.
        /// </summary>
        private const int MAX_SALE_CENTERS_IN_LITE = 2;

        private readonly IMyAgoraAccountRepository myAgoraAccountRepository;

        /// <summary>
        /// The constructor only stores the injected services; nothing is loaded or saved until
        /// CleanDB or CreateDB runs.
        /// </summary>
        public DemoWizardDBCreator(
            IDBCreator dbCreator,
            RestaurantDataLoader restaurantDataLoader,
            IObjectPersister<ServerSettings> serverSettingsStore,
            ISkinProvider skinProvider,
            IPosRepository posRepository,
            IPrintTemplateRepository templateRepository,
            ICompanyRepository companyRepository,
            ISaleCenterRepository saleCenterRepository,
            IPriceListRepository priceListRepository,
            IUserRepository userRepository,
            IEmailAccountRepository accountRepository,
            IWarehouseRepository warehouseRepository,
            IEmailingRepository emailingRepository,
            IWorkplaceRepository workplaceRepository,
            ICustomerSpecialPriceRepository customerSpecialPriceRepository,
            RetailDataLoader retailDataLoader,
            IOfferRepository offerRepository,
            IMyAgoraAccountRepository myAgoraAccountRepository)
        {
            this.dbCreator = dbCreator;
            this.companyRepository = companyRepository;
            this.saleCenterRepository = saleCenterRepository;
            this.customerSpecialPriceRepository = customerSpecialPriceRepository;
            this.priceListRepository = priceListRepository;
            this.userRepository = userRepository;
            this.accountRepository = accountRepository;
            this.warehouseRepository = warehouseRepository;
            this.emailingRepository = emailingRepository;
            this.workplaceRepository = workplaceRepository;
            this.retailDataLoader = retailDataLoader;
            this.offerRepository = offerRepository;
            this.myAgoraAccountRepository = myAgoraAccountRepository;

            this.templateRepository = templateRepository;
            this.posRepository = posRepository;
            this.skinProvider = skinProvider;
            this.serverSettingsStore = serverSettingsStore;
            this.restaurantDataLoader = restaurantDataLoader;
        }

        public virtual void CleanDB(WizardState state, Action<string> notify, HibernateSettings settings)
        {
            // Reports the step in the wizard's language, then has the database creator produce an
            // empty database from the given settings.
            notify(Localize.Text(state.LanguageCode, Msg.MSG_CLEANING_DATABASE));
            dbCreator.CreateEmptyDB(settings);
        }

        public virtual void CreateDB(WizardState state, Func<bool> isCancelled, Action<string> notify, HibernateSettings settings)
        {
            notify(Localize.Text(state.LanguageCode, Msg.MSG_PREPARING_DATABASE));
            // The schema must exist before any loader writes sample data into the existing
            // database.
            dbCreator.GenerateSchemaInExistingDB(settings);

            notify(Localize.Text(state.LanguageCode, Msg.MSG_LOADING_SAMPLE_DATA));
            // These are two separate checks, and only the one matching the chosen product runs.
            // For any other product type no sample data is loaded, but the later steps still run.
            if (state.AgoraProduct == AgoraProductType.Restaurant)
            {
                // The flag is set before LoadData so that the restaurant loader knows whether to
                // include sale formats.
                restaurantDataLoader.LoadSaleFormats = state.EnableSaleFormats;
                restaurantDataLoader.LoadData(settings, state.LanguageCode);
            }
            if (state.AgoraProduct == AgoraProductType.Retail)
            {
                // The retail loader is told which sample store to build through the PropertyName
                // of the data set selected in the wizard.
                retailDataLoader.SetStore(state.SelectedDemoRetailDataSet.PropertyName);
                retailDataLoader.LoadData(settings, state.LanguageCode);
            }

            // This runs after loading and before the configuration steps, since it deletes rows
            // the loaders have just created.
            ApplyLiteRestrictions(state);

            notify(Localize.Text(state.LanguageCode, Msg.MSG_ESTABLISHING_SKIN));
            skinProvider.SaveSelectedSkin(state.SelectedSkin);

            notify(Localize.Text(state.LanguageCode, Msg.MSG_UPDATING_CONFIGURATION));
            // EnableApplicationModules saves the server settings before SaveEmailAccount loads
            // them again, so the email step sees the stored values.
            EnableApplicationModules(state, state.LanguageCode);
            SaveEmailAccount();
            SetDefaultPrinter(state, state.LanguageCode);

            notify(Localize.Text(state.LanguageCode, Msg.MSG_UPDATING_COMPANY));
            UpdateName(state);

            // An empty message ends the run after the company step.
            notify(string.Empty);
        }

        /// <summary>
        /// Does nothing unless the stored server settings have the emailing module switched on.
        /// Otherwise it saves one sample account built from localized sample texts and assigns it
        /// to every warehouse, workplace and emailing the repositories return.
        /// </summary>
        private void SaveEmailAccount()
        {
            var settings = this.serverSettingsStore.Load();

            if (!settings.EnableEmailingModule)
                return;

            // Port 25 is the standard SMTP port.
            var account = new EmailAccount(
                Localize.Text(Const.SERVER_SETTINGS_EMAIL_SAMPLE),
                Localize.Text(Const.SERVER_SETTINGS_EMAIL_SAMPLE),
                Localize.Text(Const.SERVER_SETTINGS_SMTP_SAMPLE),
                25,
                Localize.Text(Const.SERVER_SETTINGS_SMTP_USER_SAMPLE),
                Localize.Text(Const.SERVER_SETTINGS_SMTP_PASSWORD_SAMPLE),
                false);

            // The account is saved first, so the entities below refer to a stored account.
            this.accountRepository.Save(account);

            this.warehouseRepository.FindAll().Each<Warehouse>(x => x.EmailAccount = account);
            this.workplaceRepository.FindAll().Each<Workplace>(x => x.EmailAccount = account);
            this.emailingRepository.FindAll().Each<Emailing>(x => x.EmailAccount = account);
        }

        /// <summary>
        /// With MyAgora enabled, the company takes the name typed in the wizard as both its fiscal
        /// and business name. Without it, both names become DEMO and the method returns before any
        /// MyAgora account is created.
        /// </summary>
        private void UpdateName(WizardState state)
        {
            var company = this.companyRepository.Get();
            var workplace = this.workplaceRepository.Get();

            if (state.EnableMyAgoraModule)
            {
                company.FiscalName = state.CompanyBusinessName;
                company.BusinessName = state.CompanyBusinessName;
            }
            else
            {
                company.FiscalName = "DEMO";
                company.BusinessName = "DEMO";
            }

            if (!state.EnableMyAgoraModule)
                return;

            // Creates and saves one account from the wizard's credentials, then gives the
            // workplace a MyAgora configuration that holds only that account.
            var myAgoraAccount = new MyAgoraAccount(state.MyAgoraUser, state.MyAgoraPassword);
            this.myAgoraAccountRepository.Save(myAgoraAccount);

            workplace.MyAgoraConfiguration = new MyAgoraConfiguration
            {
                Enabled = state.EnableMyAgoraModule,
                MyAgoraAccounts = myAgoraAccount.AsArray()
            };
        }

        /// <summary>
        /// Points every POS at the single printer chosen in the wizard for basic and standard
        /// invoices, tickets, delivery notes, the cash drawer and coupons. All the document types
        /// share one print template.
        /// </summary>
        private void SetDefaultPrinter(WizardState state, string languageCode)
        {
            var printer = state.SelectedTicketPrinter;
            this.posRepository.FindAll().Each(pos =>
                {
                    pos.BasicInvoiceOptions.PrinterName = printer;
                    pos.StandardInvoiceOptions.PrinterName = printer;
                    pos.TicketOptions.PrinterName = printer;
                    pos.CashdrawerPrinter = printer;
                    pos.CouponPrinter = printer;

                    // Any printer type other than EscPos uses the RDL template. The template is
                    // found by its name localized in languageCode, so a template with exactly that
                    // name must already exist, because First throws when none matches. The lookup
                    // is repeated for each POS.
                    var template = state.SelectedPrinterType != PrintTemplateType.EscPos
                        ? this.templateRepository.FindAll<RdlTemplate>().First((RdlTemplate x) => x.Name == Localize.Text(languageCode, Const.RESTAURANT_DATA_LOADER_RDL_CUSTOM_TEMPLATE_NAME))
                        : (PrintTemplate)this.templateRepository.FindAll<EscPosTemplate>().First((EscPosTemplate x) => x.Name == Localize.Text(languageCode, Const.RESTAURANT_DATA_LOADER_ESCPOS_CUSTOM_TEMPLATE_NAME));
                    pos.BasicInvoiceOptions.PrintTemplate = template;
                    pos.StandardInvoiceOptions.PrintTemplate = template;
                    pos.TicketOptions.PrintTemplate = template;

                    pos.DeliveryNoteOptions.PrinterName = printer;
                    pos.DeliveryNoteOptions.PrintTemplate = template;

                    // For EscPos, each kitchen printer is replaced by a new one with the same name
                    // and preparation types, routed to the ticket printer, with a null kitchen
                    // template and an empty second preparation type array. Other printer types
                    // leave the kitchen printers unchanged.
                    if (state.SelectedPrinterType == PrintTemplateType.EscPos)
                    {
                        var prosPrinters = pos.KitchenPrinters.Select(x => new KitchenPrinter(x.Name,
                                                                                              printer,
                                                                                              x.PreparationTypes.ToArray(),
                                                                                              (KitchenPrintTemplate)null,
                                                                                              new PreparationType[] { })).ToArray();
                        pos.SetKitchenPrinters(prosPrinters);
                    }
                });
        }

        /// <summary>
        /// Loads, changes and saves the server settings. Stock is always enabled. Size and colour
        /// is enabled only when the selected retail data set's description equals the localized
        /// fashion store text. Sale formats follow the wizard, and UseDemoAsLite copies IsLite.
        /// </summary>
        private void EnableApplicationModules(WizardState wizardState, string languageCode)
        {
            var serverSettings = this.serverSettingsStore.Load();

            serverSettings.EnableStockModule = true;
            serverSettings.EnableSizeAndColorModule = wizardState.SelectedDemoRetailDataSet.Description == Localize.Text(languageCode, Const.FASHIONSTORE_DATA_BUILDER);
            serverSettings.EnableSaleFormatsModule = wizardState.EnableSaleFormats;
            serverSettings.UseDemoAsLite = wizardState.IsLite;

            this.serverSettingsStore.Save(serverSettings);
        }

        /// <summary>
        /// A Lite installation refuses till sessions over its limits, so the sample data is cut
        /// down to them: the first two sale centres stay (with their price lists, so at most two)
        /// and customer special prices go.
        /// </summary>
        private void ApplyLiteRestrictions(WizardState state)
        {
            if (!state.IsLite)
            {
                return;
            }

            // For example, with sale centres of Ids 7, 3 and 9, Ids 3 and 7 are kept and 9 is
            // deleted. Price lists used by neither 3 nor 7 are then deleted, along with every
            // customer special price.
            var keptSaleCenters = this.saleCenterRepository.FindAll().OrderBy(x => x.Id).Take(MAX_SALE_CENTERS_IN_LITE).ToList();
            // Each query is copied into a list before anything is deleted, so deletions never
            // happen while query results are still being enumerated.
            this.saleCenterRepository.FindAll().Except(keptSaleCenters).ToList().Each(x => this.saleCenterRepository.Delete(x));
            this.priceListRepository.FindAll().Where(x => keptSaleCenters.All(c => c.PriceList.Id != x.Id)).ToList().Each(x => this.priceListRepository.Delete(x));
            this.customerSpecialPriceRepository.FindAll().ToList().Each(x => this.customerSpecialPriceRepository.Delete(x));
        }
    }
}
