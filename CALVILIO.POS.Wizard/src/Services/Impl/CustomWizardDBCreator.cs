/*
 * Builds and seeds a new point-of-sale database from the choices a setup wizard collected in
 * WizardState. CreateDB runs a fixed sequence: it generates the schema and loads default data,
 * then creates sale centers, the point of sale and its printers, company and workplace details,
 * templates, users, price lists, the catalogue, the email account, server settings and the skin.
 * Before each step it reports progress through the notify callback, with text localized to the
 * wizard's language. Many steps look up records stored by the default loader or by earlier steps
 * (first warehouse, the single RDL template, first sale center, admin profile), so the order of
 * the calls matters.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Display;
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.DB;
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.ServerCfgApplication.DataLoaders;
using CALVILIO.POS.ServerCfgApplication.Services;
using CALVILIO.POS.Wizard.Services;
using CALVILIO.POS.Wizard.ViewModel;
using CALVILIO.Stack.Persistence;
using NHibernate;
using System;
using System.Linq;
using Pos = CALVILIO.POS.Domain.Restaurant.Pos;

namespace CALVILIO.POS.Wizard.Services.Impl
{
    /// <summary>
    /// Protected virtual steps let a subclass replace one part of the sequence while keeping the
    /// order that CreateDB sets.
    /// </summary>
    public class CustomWizardDBCreator : IWizardDBCreator
    {
        /// <summary>
        /// Creates the empty database or its schema from HibernateSettings; the data steps use it
        /// before anything else.
        /// </summary>
        private readonly IDBCreator dbCreator;
        /// <summary>
        /// Seeds the base records that later steps look up by name or by position.
        /// </summary>
        private readonly DefaultDataLoader defaultDataLoader;
        private readonly IActionDisplayProfileRepository displayProfileRepository;
        private readonly IPosRepository posRepository;
        private readonly IWarehouseRepository warehouseRepository;
        private readonly ICompanyRepository companyRepository;
        private readonly IUserRepository userRepository;
        private readonly IFamilyRepository familyRepository;
        private readonly IProductRepository productRepository;
        private readonly IPriceListRepository priceListRepository;
        private readonly ISaleCenterRepository saleCenterRepository;
        private readonly IVatRepository vatRepository;
        /// <summary>
        /// Loads and saves the ServerSettings object that UpdateServerSettings changes.
        /// </summary>
        private readonly IObjectPersister<ServerSettings> settingsPersister;
        /// <summary>
        /// Maps the wizard's image indexes to stored image ids for families and products.
        /// </summary>
        private readonly IImageIdProvider imageIdProvider;
        private readonly ISkinProvider skinProvider;
        private readonly IPrintTemplateRepository templateRepository;
        private readonly IUserProfileRepository profileRepository;
        private readonly ISaleFormatRepository saleFormatRepository;
        private readonly IMajorGroupRepository majorGroupRepository;
        private readonly IPreparationTypeRepository preparationTypeRepository;
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly ISystemOfMeasurementRepository somRepository;
        private readonly IEmailAccountRepository accountRepository;
        private readonly IMyAgoraAccountRepository myAgoraAccountRepository;

        /// <summary>
        /// Only stores the injected collaborators; no work runs until CleanDB or CreateDB is
        /// called.
        /// </summary>
        public CustomWizardDBCreator(
            IActionDisplayProfileRepository displayProfileRepository,
            IPosRepository posRepository,
            IWarehouseRepository warehouseRepository,
            ICompanyRepository companyRepository,
            IUserRepository userRepository,
            IPriceListRepository priceListRepository,
            IObjectPersister<ServerSettings> settingsPersister,
            ISkinProvider skinProvider,
            DefaultDataLoader defaultDataLoader,
            IDBCreator dbCreator,
            IFamilyRepository familyRepository,
            IProductRepository productRepository,
            ISaleCenterRepository saleCenterRepository,
            IVatRepository vatRepository,
            IImageIdProvider imageIdProvider,
            IPrintTemplateRepository templateRepository,
            IUserProfileRepository profileRepository,
            IMajorGroupRepository majorGroupRepository,
            ISaleFormatRepository saleFormatRepository,
            IPreparationTypeRepository preparationTypeRepository,
            IWorkplaceRepository workplaceRepository,
            ISystemOfMeasurementRepository somRepository,
            IEmailAccountRepository accountRepository,
            IMyAgoraAccountRepository myAgoraAccountRepository)
        {
            this.displayProfileRepository = displayProfileRepository;
            this.posRepository = posRepository;
            this.warehouseRepository = warehouseRepository;
            this.saleFormatRepository = saleFormatRepository;
            this.majorGroupRepository = majorGroupRepository;
            this.profileRepository = profileRepository;
            this.imageIdProvider = imageIdProvider;
            this.vatRepository = vatRepository;
            this.saleCenterRepository = saleCenterRepository;
            this.productRepository = productRepository;
            this.familyRepository = familyRepository;
            this.templateRepository = templateRepository;
            this.dbCreator = dbCreator;
            this.defaultDataLoader = defaultDataLoader;
            this.settingsPersister = settingsPersister;
            this.skinProvider = skinProvider;
            this.priceListRepository = priceListRepository;
            this.companyRepository = companyRepository;
            this.userRepository = userRepository;
            this.preparationTypeRepository = preparationTypeRepository;
            this.workplaceRepository = workplaceRepository;
            this.somRepository = somRepository;
            this.accountRepository = accountRepository;
            this.myAgoraAccountRepository = myAgoraAccountRepository;
        }

        /// <summary>
        /// Only the language code of the state is used, to localize the progress message; the
        /// database itself is recreated empty from the settings.
        /// </summary>
        public virtual void CleanDB(WizardState state, Action<string> notify, HibernateSettings settings)
        {
            notify(Localize.Text(state.LanguageCode, Msg.MSG_CLEANING_DATABASE));
            dbCreator.CreateEmptyDB(settings);
        }

        public virtual void CreateDB(WizardState state, Func<bool> isCancelled, Action<string> notify, HibernateSettings settings)
        {
            // With FlushMode.Always, NHibernate flushes pending saves before every query, so later
            // FindAll calls see entities saved earlier in this run, such as the retail sale center
            // that CreatePos reads back.
            UnitOfWork.CurrentSession.FlushMode = FlushMode.Always;

            notify(Localize.Text(state.LanguageCode, Msg.MSG_PREPARING_DATABASE));
            // The schema must exist before the default loader and the later steps write rows.
            dbCreator.GenerateSchemaInExistingDB(settings);

            notify(Localize.Text(state.LanguageCode, Msg.MSG_LOADING_INITIAL_DATA));
            // Later steps require records from this load: at least one warehouse, workplace id 1,
            // exactly one RDL and one EscPos template, the default units system and the admin
            // profile.
            defaultDataLoader.LoadData(settings, state.LanguageCode);

            notify(Localize.Text(state.LanguageCode, Msg.MSG_CREATING_SALE_CENTERS));
            // Sale centers come before the POS because, for retail, CreatePos takes the first
            // saved sale center as its default location.
            SaveSaleCenters(state);

            notify(Localize.Text(state.LanguageCode, Msg.MSG_CREATE_POINT_OF_SALE));
            CreatePos(state);

            notify(Localize.Text(state.LanguageCode, Msg.MSG_UPDATING_COMPANY));
            UpdateCompany(state);

            notify(Localize.Text(state.LanguageCode, Msg.MSG_UPDATING_PRINT_TEMPLATES));
            UpdateTemplates(state);

            notify(Localize.Text(state.LanguageCode, Msg.MSG_CREATING_USERS));
            SaveUsers(state);

            notify(Localize.Text(state.LanguageCode, Msg.MSG_CREATING_PRICE_LISTS));
            SavePriceLists(state);

            notify(Localize.Text(state.LanguageCode, Msg.MSG_CREATING_FAMILIES_AND_CATEGORIES));
            SaveFamiliesAndProducts(state);

            notify(Localize.Text(state.LanguageCode, Msg.MSG_UPDATING_CONFIGURATION));
            SaveEmailAccount(state);
            UpdateServerSettings(state);

            notify(Localize.Text(state.LanguageCode, Msg.MSG_UPDATING_SKIN));
            UpdateSkin(state);

            // The sequence ends with an empty message.
            notify("");
        }



        /// <summary>
        /// Creates one Family per selected family, with its image id and major group, and saves
        /// each one. SaveProducts then matches products to these saved instances by name.
        /// </summary>
        private System.Collections.Generic.IEnumerable<Family> SaveFamilies(WizardState state)
        {
            var majorGroups = majorGroupRepository.FindAll();
            return state.SelectedFamilies
                .Select(x => {
                    var f = new Family(x.Name);
                    f.Style.ImageId = imageIdProvider.ForProduct(x.ImageIndex);
                    // MajorGroup stays null when no loaded major group has exactly this name.
                    f.MajorGroup = majorGroups.FirstOrDefault(mg => mg.Name == x.MajorGroup);
                    return f;
                })
                .ToArray()
                .Each(family => familyRepository.Save(family))
                .ToList();
        }

        /// <summary>
        /// Flattens the products of every selected family. Each product becomes a Product linked to
        /// its saved family and VAT rate, wrapped in a base SaleFormat named after it. Both are
        /// saved, and the formats are returned so that SaveAddins can link them.
        /// </summary>
        private System.Collections.Generic.IEnumerable<SaleFormat> SaveProducts(WizardState state, System.Collections.Generic.IEnumerable<Family> dbFamilies)
        {
            var vats = vatRepository.FindAll();
            var products = new System.Collections.Generic.List<SaleFormat>();

            // Uses the Localize.Text overload without a language code. First throws if no units
            // system carries that localized name, and every product then uses its base unit as the
            // stock unit.
            var som = somRepository.FindAll().First(x => x.Name == Localize.Text(Const.DEFAULT_DATA_LOADER_UNITS_SOM));

            foreach (var p in state.SelectedFamilies.SelectMany(x => x.Products)) {
                // Single throws when no saved family, or more than one, has the product's family
                // name, and likewise when the VAT id matches no loaded rate or several.
                var product = new Product(p.Name) {
                    Family = dbFamilies.Single(f => f.Name == p.Family.Name),
                    Vat = vats.Single(x => x.Id == p.VatId),
                    StockUnit = som.BaseUnit,
                };

                // The sale format starts with no addin roles, because addins may point at products
                // of other families that are not created yet.
                var saleFormat = SaleFormat.Base(product, p.Name, p.SaleableAsMain, p.SaleableAsAddin, new Style(p.Name, p.BackColor, imageIdProvider.ForProduct(p.ImageIndex)), new AddinRole[0]);

                // The product is saved before the format that refers to it.
                productRepository.Save(product);
                saleFormatRepository.Save(saleFormat);
                products.Add(saleFormat);
            }

            return products;
        }

        /// <summary>
        /// Runs after all formats exist. For each product that lists addins, it gathers the formats
        /// whose product name is in that list and puts them into a single default role. Example:
        /// "Coffee" with addins ["Milk","Sugar"] gets one role holding the Milk and Sugar formats.
        /// Addin names that match no product are silently dropped.
        /// </summary>
        private void SaveAddins(WizardState state, System.Collections.Generic.IEnumerable<SaleFormat> dbFormats)
        {
            foreach (var info in state.SelectedFamilies.SelectMany(x => x.Products).Where(x => x.Addins.Length > 0))
            {
                // Single throws if two selected products share this name.
                var saleFormat = dbFormats.Single(x => x.Name == info.Name);
                var addinsSaleFormats = dbFormats
                    .Where(dbProduct => info.Addins.Any(addin => addin == dbProduct.Product.Name))
                    .ToArray();

                var role = new AddinRole(
                    Localize.Text(Msg.MSG_DEFAULT_ADDIN_ROLE_NAME), 0, 1, UsePreparationType.FromMain, new Style(
                    Localize.Text(Msg.MSG_DEFAULT_ADDIN_ROLE_NAME)),
                    addinsSaleFormats, AddinRoleAdditionMode.UseSameAddinForAll);
                // Replaces any roles on the format with just this one.
                saleFormat.SetAddinRoles(new AddinRole[] { role });
            }
        }

        /// <summary>
        /// Retail installs get no families or products. For other types, families must be saved
        /// first because products look them up, and addins need every product's format.
        /// </summary>
        protected virtual void SaveFamiliesAndProducts(WizardState state)
        {
            if (state.AgoraProduct == AgoraProductType.Retail) {
                return;
            }

            var dbFamilies = SaveFamilies(state);
            var dbFormats = SaveProducts(state, dbFamilies);

            SaveAddins(state, dbFormats);
        }

        /// <summary>
        /// Skipped unless emailing is enabled. The email address is passed as both of the first two
        /// constructor arguments.
        /// </summary>
        private void SaveEmailAccount(WizardState state)
        {
            if (!state.EnableEmailingModule) {
                return;
            }

            var account = new EmailAccount(state.EmailAddress, state.EmailAddress,
                state.SmtpHost, state.SmtpPort, state.SmtpUser, state.SmtpPassword, state.SmtpEnableSsl);

            accountRepository.Save(account);

            // Every warehouse and every workplace gets the new account.
            warehouseRepository.FindAll().Each(x => x.EmailAccount = account);
            workplaceRepository.FindAll().Each(x => x.EmailAccount = account);
        }

        /// <summary>
        /// First throws if the default data created no warehouse. Any product type other than
        /// Restaurant or Retail throws ArgumentOutOfRangeException.
        /// </summary>
        protected virtual void SaveSaleCenters(WizardState state)
        {
            var warehouse = warehouseRepository.FindAll().First();
            switch (state.AgoraProduct) {
                case AgoraProductType.Restaurant:
                    SaveSaleCentersForRestaurant(state, warehouse);
                    break;
                case AgoraProductType.Retail:
                    SaveSaleCenterForRetail(warehouse);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void SaveSaleCentersForRestaurant(WizardState state, Warehouse warehouse)
        {
            // Lite keeps at most the first 2 entries and the full version at most 4. A blank entry
            // still uses up a slot. Example: Lite with ["Bar", "", "Terrace"] creates only Bar.
            foreach (var info in state.SaleCenters.Take(state.IsLite ? 2 : 4))
            {
                if (string.IsNullOrEmpty(info.Name)) {
                    continue;
                }

                // Each restaurant sale center gets its own VAT-included price list with the same
                // name.
                var saleCenter = new SaleCenter(info.Name,
                    new PriceList(info.Name, TicketType.VatIncluded),
                    new InactivityConfiguration()) { Warehouse = warehouse };

                // Location names are the first letter of the center name plus a 1-based index, so
                // "Terrace" with 3 locations gives T1, T2, T3. Zero locations adds none.
                for (var i = 0; i < info.NumberOfLocations; i++) {
                    saleCenter.AddLocation(new SaleLocation(info.Name.Substring(0, 1) + (i + 1)));
                }

                // The price list is saved before the sale center that refers to it.
                priceListRepository.Save(saleCenter.DefaultPriceList);
                saleCenterRepository.Save(saleCenter);
            }
        }

        /// <summary>
        /// Retail always gets a single shop sale center with one location and a light yellow
        /// background.
        /// </summary>
        private void SaveSaleCenterForRetail(Warehouse warehouse)
        {
            var priceList = new PriceList(Localize.Text(Const.RETAIL_DATA_LOADER_SHOP), TicketType.VatIncluded);
            var saleCenter = new SaleCenter(Localize.Text(Const.RETAIL_DATA_LOADER_SHOP), priceList, new InactivityConfiguration()) {
                Warehouse = warehouse,
                Style = { BackColor = System.Drawing.Color.LightYellow }
            };
            saleCenter.AddLocation(new SaleLocation(Localize.Text(Const.RETAIL_DATA_LOADER_INIT_SALE_CENTER)));
            priceListRepository.Save(saleCenter.DefaultPriceList);
            saleCenterRepository.Save(saleCenter);
        }

        protected virtual void UpdateServerSettings(WizardState state)
        {
            var serverSettings = settingsPersister.Load();
            serverSettings.EnableStockModule = state.EnableStockModule;
            serverSettings.EnableEmailingModule = state.EnableEmailingModule;
            // The sale formats module can be on only for Restaurant, even if the wizard asked for
            // it in Retail.
            serverSettings.EnableSaleFormatsModule = state.AgoraProduct == AgoraProductType.Restaurant && state.EnableSaleFormats;
            serverSettings.UseDemoAsLite = state.IsLite;
            settingsPersister.Save(serverSettings);
        }

        protected virtual void UpdateSkin(WizardState state)
        {
            skinProvider.SaveSelectedSkin(state.SelectedSkin);
        }

        /// <summary>
        /// Saves the display profile and a POS built from the wizard's ticket printer. It then adds
        /// bar and kitchen printers, each linked to a newly created preparation type. Retail gets
        /// extra defaults, and the POS is saved again after these changes.
        /// </summary>
        protected virtual void CreatePos(WizardState state)
        {
            var profile = state.AgoraProduct == AgoraProductType.Restaurant
                ? DefaultDisplayProfiles.CreateWebPos()
                : DefaultDisplayProfiles.CreateWebPosForRetail();
            // The profile is saved first so the POS built next refers to a persisted profile.
            UnitOfWork.CurrentSession.Save(profile);
            var pos = CreatePos(state, profile);

            // New preparation types are appended to this loaded list, so types.Last() at the
            // kitchen step is the kitchen type just added.
            var types = preparationTypeRepository.FindAll();
            var kitchenPrinters = new System.Collections.Generic.List<KitchenPrinter>();

            if (state.UseBarPrinter)
            {
                var pType = new PreparationType(Localize.Text(Const.DEFAULT_DATA_LOADER_PREPARATION_TYPE_BAR));
                types.Add(pType);
                UnitOfWork.CurrentSession.Save(pType);
                kitchenPrinters.Add(new KitchenPrinter(Localize.Text(Const.DEFAULT_DATA_LOADER_BAR_PRINTER), state.SelectedBarPrinter, pType.AsArray()));
            }

            if (state.UseKitchenPrinter)
            {
                var pType = new PreparationType(Localize.Text(Const.DEFAULT_DATA_LOADER_PREPARATION_TYPE_KITCHEN));
                types.Add(pType);
                UnitOfWork.CurrentSession.Save(pType);
                // Each printer receives only its own new preparation type, never the types loaded
                // from the database.
                kitchenPrinters.Add(new KitchenPrinter(Localize.Text(Const.DEFAULT_DATA_LOADER_KITCHEN_PRINTER), state.SelectedKitchenPrinter, types.Last().AsArray()));
            }

            // When neither printer is chosen, the POS gets an empty kitchen printer array.
            pos.SetKitchenPrinters(kitchenPrinters.ToArray());

            if (state.AgoraProduct == AgoraProductType.Retail) {
                // Relies on the retail sale center saved earlier by SaveSaleCenterForRetail; its
                // first location becomes the default, and a new ticket is always opened.
                var saleCenter = saleCenterRepository.FindAll().First();
                pos.OnSelectLocationAction = OnSelectLocationAction.AlwaysCreateNewTicket;
                pos.DefaultLocation = new DefaultLocation(saleCenter.Id, saleCenter.Name, saleCenter.Locations.First().Name);
                // Autoservicio POS types keep the search mode they already have; other retail POS
                // types switch to text search.
                if (pos.Type != PosType.Autoservicio) {
                    pos.SearchMode = SearchMode.Text;
                }
            }

            posRepository.Save(pos);
        }

        /// <summary>
        /// The selected ticket printer and one template are shared by tickets, both invoice kinds,
        /// delivery notes, the cash drawer and coupons. The POS group is attached to the workplace
        /// with id 1, which NHibernate's Get returns as null if it is absent.
        /// </summary>
        private PosBase CreatePos(WizardState state, ActionDisplayProfile profile)
        {
            var template = GetPrintTemplate(state);
            var posGroup = new PosGroup(Localize.Text(Const.DEFAULT_DATA_LOADER_POS_GROUP), UnitOfWork.CurrentSession.Get<Workplace>(1));
            var posName = Localize.Text(Const.DEFAULT_DATA_LOADER_POS_NAME);
            var pos = new Pos(posName) {
                Group = posGroup,
                ActionDisplayProfile = profile,
                TicketOptions = {
                    PrinterName = state.SelectedTicketPrinter,
                    PrintTemplate = template
                },
                BasicInvoiceOptions = {
                    PrinterName = state.SelectedTicketPrinter,
                    PrintTemplate = template
                },
                StandardInvoiceOptions = {
                    PrinterName = state.SelectedTicketPrinter,
                    PrintTemplate = template
                },
                DeliveryNoteOptions = {
                    PrinterName = state.SelectedTicketPrinter,
                    PrintTemplate = template
                },
                CashdrawerPrinter = state.SelectedTicketPrinter,
                CouponPrinter = state.SelectedTicketPrinter,
                SearchMode = state.AgoraProduct == AgoraProductType.Restaurant ? SearchMode.ProductGroup : SearchMode.Text
            };
            // The group and the POS are saved together in the current session before CreatePos
            // adjusts the POS further.
            UnitOfWork.CurrentSession.SaveAll(posGroup, pos);

            return pos;
        }

        /// <summary>
        /// Rewrites the header of the single RDL template from the wizard's company data, even when
        /// EscPos printing was chosen. Single throws unless exactly one RDL template exists.
        /// </summary>
        protected virtual void UpdateTemplates(WizardState state)
        {
            templateRepository
                .FindAll<RdlTemplate>()
                .Single()
                .Header.Content = RdlTemplate.GetDefaultHeaderContent(state.GetCompany());
        }

        /// <summary>
        /// EscPos selects the EscPos template and every other printer type selects the RDL one. The
        /// cast gives both branches the common PrintTemplate type.
        /// </summary>
        private PrintTemplate GetPrintTemplate(WizardState state)
        {
            return state.SelectedPrinterType != PrintTemplateType.EscPos
                ? templateRepository.FindAll<RdlTemplate>().Single()
                : templateRepository.FindAll<EscPosTemplate>().Single() as PrintTemplate;
        }

        /// <summary>
        /// The company record already exists, so it is updated rather than created; the workplace
        /// is updated next from the same company data.
        /// </summary>
        protected virtual void UpdateCompany(WizardState state)
        {
            var company = state.GetCompany();
            companyRepository.UpdateExisting(company);
            UpdateWorkplace(state);
        }

        /// <summary>
        /// Copies the company's fiscal name and contact details to the workplace returned by the
        /// repository.
        /// </summary>
        protected virtual void UpdateWorkplace(WizardState state)
        {
            var company = state.GetCompany();
            var workplace = workplaceRepository.Get();
            workplace.Name = company.FiscalName;
            workplace.Web = company.Web;
            workplace.Telephone = company.Telephone;
            workplace.Address = company.Address;
            workplace.Email = company.Email;

            // Without MyAgora, no account is created and the workplace's MyAgora configuration is
            // left as it was.
            if (!state.EnableMyAgoraModule) {
                return;
            }

            var myAgoraAccount = new MyAgoraAccount(state.MyAgoraUser, state.MyAgoraPassword);
            myAgoraAccountRepository.Save(myAgoraAccount);

            // Enabled is always true at this point, since the method returned earlier when the
            // module is off.
            workplace.MyAgoraConfiguration = new MyAgoraConfiguration {
                Enabled = state.EnableMyAgoraModule,
                MyAgoraAccounts = myAgoraAccount.AsArray()
            };
        }

        /// <summary>
        /// Empty names are skipped. Each remaining name becomes an admin user with an empty
        /// password.
        /// </summary>
        protected virtual void SaveUsers(WizardState state)
        {
            state.Users.Where(x => x != string.Empty).Each(x => SaveUser(x, string.Empty));
        }

        protected virtual void SavePriceLists(WizardState state)
        {
            // Nothing is created unless additional price lists were requested; empty names are
            // skipped.
            if (!state.CreateAdditionalPriceLists) {
                return;
            }
            state.PriceLists.Where(x => x != string.Empty).Each(SavePriceList);
        }

        protected virtual void SavePriceList(string priceListName)
        {
            var priceList = new PriceList {
                Name = priceListName,
                TicketType = TicketType.VatIncluded
            };

            priceListRepository.Save(priceList);
        }

        /// <summary>
        /// The admin profile is found by its localized name. Single throws if the default data has
        /// none, or more than one, with that name.
        /// </summary>
        protected virtual void SaveUser(string name, string password)
        {
            var user = new User(name, password) {
                Profile = profileRepository.FindAll().Single(x => x.Name == Localize.Text(Msg.MSG_ADMIN_PROFILE))
            };

            userRepository.Save(user);
        }
    }
}
